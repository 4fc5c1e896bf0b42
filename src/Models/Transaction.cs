/*
 * Represents one money transaction at a catering point. It carries many separate decimal amounts,
 * several processing flags, and references to the card, client, staff member, area, reports and
 * creating user. The constructor gives each of the eight collection properties an empty HashSet,
 * so code can add to a new instance without null checks. The setters stay public, so callers can
 * still replace a collection. Reference properties are virtual, so a derived type can override
 * their getters.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class Transaction
    {
        public Transaction()
        {
            AlfaCartItems = new HashSet<AlfaCartItem>();
            AlfaOrder_Transaction = new HashSet<AlfaOrder_Transaction>();
            CardMasks = new HashSet<CardMask>();
            Checkin_Transaction = new HashSet<Checkin_Transaction>();
            ClientAccountHistories = new HashSet<ClientAccountHistory>();
            OrderStaff_LineCookTransaction = new HashSet<OrderStaff_LineCookTransaction>();
            OrderStaffs = new HashSet<OrderStaff>();
            PaymentOrders = new HashSet<PaymentOrder>();
        }

        /// <summary>
        /// Id is a long, while DeviceTransactionId is a nullable int, so the device-side number is
        /// a separate, narrower value that may be absent.
        /// </summary>
        public long Id { get; set; }
        public string DeviceId { get; set; }
        public int CateringPointId { get; set; }
        public DateTime DateTimeUtc { get; set; }
        public long? CardId { get; set; }
        /// <summary>
        /// Each amount below is its own property. Nothing in this class keeps Sum, PurseSum,
        /// CompensationSum, TaxSum and the other amounts consistent with one another.
        /// </summary>
        public decimal Sum { get; set; }
        public DateTime DateCreatedUtc { get; set; }
        public int? DeviceTransactionId { get; set; }
        public int StaffId { get; set; }
        public byte Type { get; set; }
        public decimal Commission { get; set; }
        /// <summary>
        /// ParentTransactionId has no matching navigation property here, so the parent row can only
        /// be reached by its id.
        /// </summary>
        public long? ParentTransactionId { get; set; }
        public bool IsFilled { get; set; }
        public DateTime DateUpdatedUtc { get; set; }
        public bool Epitome { get; set; }
        public decimal SurchargeSum { get; set; }
        public int? CreatedBy { get; set; }
        public int ClientId { get; set; }
        public bool IsFizikFilled { get; set; }
        public bool IsCompensationFilled { get; set; }
        public decimal PurseSum { get; set; }
        public decimal CompensationSum { get; set; }
        public int? RestourantReportId { get; set; }
        public int? OrganisationReportId { get; set; }
        public short PaymentRelationType { get; set; }
        public decimal FutureCompensationSum { get; set; }
        public int AccessibleAreaId { get; set; }
        public string Comment { get; set; }
        public string ExternalId { get; set; }
        public string ExternalDeviceId { get; set; }
        public decimal AccumulatedCompensationSum { get; set; }
        public decimal TaxSum { get; set; }
        public decimal CompensationTaxSum { get; set; }

        public virtual AccessibleArea AccessibleArea { get; set; }
        public virtual Cards Card { get; set; }
        public virtual CateringPoint CateringPoint { get; set; }
        public virtual Client Client { get; set; }
        public virtual User CreatedByNavigation { get; set; }
        /// <summary>
        /// These are two separate Report references, each tied to its own nullable id
        /// (OrganisationReportId and RestourantReportId), so a transaction can be in one report, in
        /// both, or in neither.
        /// </summary>
        public virtual Report OrganisationReport { get; set; }
        public virtual Report RestourantReport { get; set; }
        public virtual Staff Staff { get; set; }
        public virtual ICollection<AlfaCartItem> AlfaCartItems { get; set; }
        public virtual ICollection<AlfaOrder_Transaction> AlfaOrder_Transaction { get; set; }
        public virtual ICollection<CardMask> CardMasks { get; set; }
        public virtual ICollection<Checkin_Transaction> Checkin_Transaction { get; set; }
        public virtual ICollection<ClientAccountHistory> ClientAccountHistories { get; set; }
        public virtual ICollection<OrderStaff_LineCookTransaction> OrderStaff_LineCookTransaction { get; set; }
        public virtual ICollection<OrderStaff> OrderStaffs { get; set; }
        public virtual ICollection<PaymentOrder> PaymentOrders { get; set; }
    }
}
