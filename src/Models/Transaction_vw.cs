/*
 * A flat transaction record with no navigation properties and no constructor. It combines the core
 * amounts with the client organisation name, a delivery address, a point amount and a debt flag.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class Transaction_vw
    {
        public long Id { get; set; }
        public string DeviceId { get; set; }
        public DateTime DateTimeUtc { get; set; }
        public long? CardId { get; set; }
        public decimal Sum { get; set; }
        public decimal Commission { get; set; }
        public decimal SurchargeSum { get; set; }
        public decimal PurseSum { get; set; }
        public DateTime DateCreatedUtc { get; set; }
        public int? DeviceTransactionId { get; set; }
        /// <summary>
        /// StaffId, Error and Epitome are nullable ints here, whereas Transaction holds StaffId as
        /// an int and Epitome as a bool, so copying values between the two types needs a
        /// conversion.
        /// </summary>
        public int? StaffId { get; set; }
        public int? Error { get; set; }
        public byte Type { get; set; }
        public int CateringPointId { get; set; }
        public int? Epitome { get; set; }
        public int ClientId { get; set; }
        public int? PointAmount { get; set; }
        public string DeliveryAddress { get; set; }
        public bool IsAlfaDebt { get; set; }
        public string ClientOrganizationName { get; set; }
    }
}
