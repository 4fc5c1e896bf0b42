/*
 * A transaction record keyed by an int ID that also holds the cardholder's three name parts, a
 * string card id, and report period end dates beside the report ids. Its only navigation,
 * CateringPoint, is typed CateringPoint1 rather than CateringPoint.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class Transactions
    {
        public int ID { get; set; }
        public string DeviceId { get; set; }
        public DateTime DateTimeUtc { get; set; }
        /// <summary>
        /// CardID is a string here, while Transaction.CardId is a nullable long, so values from the
        /// two types can't be compared directly.
        /// </summary>
        public string CardID { get; set; }
        public decimal Sum { get; set; }
        public DateTime? DateCreatedUtc { get; set; }
        public long? Number { get; set; }
        public int ClientId { get; set; }
        public byte Type { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public long? ParentTransactionId { get; set; }
        public int CateringPointId { get; set; }
        public DateTime DateUpdatedUtc { get; set; }
        public decimal Commission { get; set; }
        public long? TelmeRexId { get; set; }
        public bool IsFizik { get; set; }
        public decimal PurseSum { get; set; }
        public decimal CompensationSum { get; set; }
        public decimal SurchargeSum { get; set; }
        public int? RestourantReportId { get; set; }
        public int? OrganisationReportId { get; set; }
        /// <summary>
        /// The period end dates are nullable and separate from the report ids, and nothing in this
        /// class ties a date to its report.
        /// </summary>
        public DateTime? RestourantPeriodEnd { get; set; }
        public DateTime? OrganisationPeriodEnd { get; set; }
        public short PaymentRelationType { get; set; }
        public int AccessibleAreaId { get; set; }

        public virtual CateringPoint1 CateringPoint { get; set; }
    }
}
