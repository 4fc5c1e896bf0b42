/*
 * A transaction held before commit. It keeps the device's raw card id (DeviceCardId) beside an
 * optional numeric CardId, an error code, and an optional client and staff member. The constructor
 * gives CardMasks an empty HashSet, so it is not null on a new instance.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class UncommittedTransaction
    {
        public UncommittedTransaction()
        {
            CardMasks = new HashSet<CardMask>();
        }

        public long Id { get; set; }
        public string DeviceId { get; set; }
        public DateTime DateTimeUtc { get; set; }
        public long? CardId { get; set; }
        public decimal Sum { get; set; }
        public DateTime DateCreatedUtc { get; set; }
        public int? DeviceTransactionId { get; set; }
        public int? StaffId { get; set; }
        /// <summary>
        /// Error is a non-nullable int, so every instance carries a code, and it is zero until
        /// something sets it.
        /// </summary>
        public int Error { get; set; }
        public byte Type { get; set; }
        public int CateringPointId { get; set; }
        public int? ClientId { get; set; }
        public string DeviceCardId { get; set; }

        public virtual CateringPoint CateringPoint { get; set; }
        public virtual Client Client { get; set; }
        public virtual Staff Staff { get; set; }
        public virtual ICollection<CardMask> CardMasks { get; set; }
    }
}
