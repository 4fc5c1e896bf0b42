/*
 * A slimmer transaction record that links to at most one order through OrderStaffId and to an
 * optional commit record. Its empty constructor sets nothing because the class has no collection
 * properties.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class TransactionBase
    {
        public TransactionBase()
        {
        }

        public long Id { get; set; }
        public string DeviceId { get; set; }
        public int CateringPointId { get; set; }
        public DateTime DateTimeUtc { get; set; }
        public long? CardId { get; set; }
        public decimal Sum { get; set; }
        public DateTime DateCreatedUtc { get; set; }
        public int? DeviceTransactionId { get; set; }
        public int StaffId { get; set; }
        public byte Type { get; set; }
        /// <summary>
        /// Unlike Transaction, the parent link here is a device-side id, stored as a nullable long.
        /// </summary>
        public long? DeviceParentTransactionId { get; set; }
        public bool IsFilled { get; set; }
        public int? CreatedBy { get; set; }
        public bool IsFizikFilled { get; set; }
        public bool IsCompensationFilled { get; set; }
        public string Comment { get; set; }
        public string ExternalId { get; set; }
        public string ExternalDeviceId { get; set; }
        public int? OrderStaffId { get; set; }

        public virtual Cards Card { get; set; }
        public virtual CateringPoint CateringPoint { get; set; }
        public virtual User CreatedByNavigation { get; set; }
        public virtual Staff Staff { get; set; }
        public virtual OrderStaff OrderStaff { get; set; }
        /// <summary>
        /// This is a one-to-one partner whose TransactionBaseId points back here. A missing partner
        /// and a partner with a null CommittedUtc both mean there is no commit time.
        /// </summary>
        public virtual TransactionBase_Committed TransactionBaseCommitted { get; set; }
    }
}
