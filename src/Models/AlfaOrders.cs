/*
 * An Alfa order row holds a string order id, amount, creation time, status and paid flag. It has
 * optional links to a staff member, a client, a creator and a staff account history entry. A
 * parent reference lets orders form a tree. Its history entries, transaction links, refund orders,
 * sum-order links, binding cards, notification sends and operations reports are kept in
 * collections around it.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class AlfaOrders
    {
        /// <summary>
        /// All nine collections start empty, so children and links can be added to a new order
        /// without null checks.
        /// </summary>
        public AlfaOrders()
        {
            AlfaOrderHistories = new HashSet<AlfaOrderHistory>();
            AlfaOrder_Transaction = new HashSet<AlfaOrder_Transaction>();
            AlfaRefundOrders = new HashSet<AlfaRefundOrder>();
            AlfaSumOrderAlfaOrders = new HashSet<AlfaSumOrders>();
            AlfaSumOrderSumOrders = new HashSet<AlfaSumOrders>();
            BindingCards = new HashSet<BindingCard>();
            ClientNotificationSends = new HashSet<ClientNotificationSend>();
            InverseParentOrder = new HashSet<AlfaOrders>();
            OperationsReports = new HashSet<OperationsReport>();
        }

        public int Id { get; set; }
        /// <summary>
        /// This string order id is kept alongside the integer Id key.
        /// </summary>
        public string AlfaOrderId { get; set; }
        /// <summary>
        /// Per AlfaProceedType and OlAlfaOrderState, this one column holds both the proceed types
        /// 0..2 and the old-scheme state Reversed (3), so new values must not collide with either
        /// set.
        /// </summary>
        public short? ProceedTypeId { get; set; }
        public int? StaffId { get; set; }
        public int? ClientId { get; set; }
        public string Descript { get; set; }
        public int? CreatedBy { get; set; }
        public long Amount { get; set; }
        /// <summary>
        /// A required id paired with RequestType; AlfaRequestTypes.Order is 0.
        /// </summary>
        public short RequestTypeId { get; set; }
        public DateTime CreatedUTC { get; set; }
        /// <summary>
        /// Points at another AlfaOrders row through ParentOrder; the reverse side is
        /// InverseParentOrder.
        /// </summary>
        public int? ParentOrderId { get; set; }
        public DateTime? StartDateTime { get; set; }
        public short? StatusId { get; set; }
        public bool IsPaid { get; set; }
        public bool IsSumOrder { get; set; }
        public DateTime? LastActivityDateUtc { get; set; }
        public int? StaffAccountHistoryId { get; set; }

        public virtual Client Client { get; set; }
        public virtual User CreatedByNavigation { get; set; }
        public virtual AlfaOrders ParentOrder { get; set; }
        public virtual DicAlfaRequestType RequestType { get; set; }
        public virtual Staff Staff { get; set; }
        public virtual StaffAccountHistory StaffAccountHistory { get; set; }
        public virtual AlfaOrder_Bundle AlfaOrder_Bundle { get; set; }

        public virtual ICollection<AlfaOrderHistory> AlfaOrderHistories { get; set; }
        public virtual ICollection<AlfaOrder_Transaction> AlfaOrder_Transaction { get; set; }
        public virtual ICollection<AlfaRefundOrder> AlfaRefundOrders { get; set; }
        /// <summary>
        /// AlfaSumOrders is reached through two separate collections, so its rows link to this type
        /// along two different relationships; keep them apart when adding.
        /// </summary>
        public virtual ICollection<AlfaSumOrders> AlfaSumOrderAlfaOrders { get; set; }
        public virtual ICollection<AlfaSumOrders> AlfaSumOrderSumOrders { get; set; }
        public virtual ICollection<BindingCard> BindingCards { get; set; }
        public virtual ICollection<ClientNotificationSend> ClientNotificationSends { get; set; }
        public virtual ICollection<AlfaOrders> InverseParentOrder { get; set; }
        public virtual ICollection<OperationsReport> OperationsReports { get; set; }
    }
}
