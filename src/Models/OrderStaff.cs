/*
 * Models an order as an abstract record whose concrete subclass decides its delivery kind, with
 * references to catering point, client, staff, status and transaction and collections of menu
 * lines, status history, comments, disputes and other related records. SetStatus writes the
 * numeric status and then logs it in the history collection, GetSum totals the live menu lines
 * less the discount, and OrderType maps the runtime subclass to an OrderDeliveryType. The
 * constructor fills every collection with an empty HashSet, and AddOrderStaffStatusHistory depends
 * on that when it reads and adds to OrderStaffStatusHistories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using telmeRex.Shared.Enums;
using telmeRex.Utils;
#nullable disable
namespace telmeRex.MSSQL.Models;
public abstract class OrderStaff {
    public OrderStaff() {
        ClientNotificationSends = new HashSet<ClientNotificationSend>();
        InverseParentOrder = new HashSet<OrderStaff>();
        OrderStaffMenus = new HashSet<OrderStaffMenu>();
        OrderStaffStatusHistories = new HashSet<OrderStaffStatusHistory>();
        OrderStaff_AimylogicReminder = new HashSet<OrderStaff_AimylogicReminder>();
        OrderStaff_Comment = new HashSet<OrderStaff_Comment>();
        OrderStaff_Dispute = new HashSet<OrderStaff_Dispute>();
        OrderStaff_LineCookTransaction = new HashSet<OrderStaff_LineCookTransaction>();
        Sms = new HashSet<Sms>();
        TransactionsBase = new HashSet<TransactionBase>();
    }
    public int  Id  { get; set; } 
    public int?  StaffId  { get; set; } 
    public DateTime  OrderTimeUtc  { get; set; } 
    public DateTime?  EstimatedDeliveryOrderDateTimeUtc  { get; set; } 
    public int  CreatedBy  { get; set; } 
    public DateTime  CreatedUtc  { get; set; } 
    public DateTime  UpdatedUtc  { get; set; } 
    public bool  IsChanged  { get; set; } 
    public int  CateringPointId  { get; set; } 
    public DateTime?  CommittedUtc  { get; set; } 
    public long?  TransactionId  { get; set; } 
    public bool  IsDeleted  { get; set; } 
    public string  Phone  { get; set; } 
    /// <summary>
    /// Null is treated as zero when GetSum subtracts the discount.
    /// </summary>
    public decimal?  DiscountSum  { get; set; } 
    public bool?  IsShippingAgreed  { get; set; } 
    /// <summary>
    /// ParentOrderId and ParentOrder link an order to another OrderStaff, and InverseParentOrder is
    /// the collection on the other side of that self-reference.
    /// </summary>
    public int?  ParentOrderId  { get; set; } 
    public bool  CreatedAfterCommit  { get; set; } 
    public DateTime?  RestaurantConfirmationDateTimeUtc  { get; set; } 
    public string  RestaurantConfirmationKey  { get; set; } 
    public string  DeliveryAddress  { get; set; } 
    public int  ClientId  { get; set; } 
    /// <summary>
    /// When set, JoinOrderIdentity uses this Guid instead of Id.
    /// </summary>
    public Guid?  ClosedOrderId  { get; set; } 
    public string  CustomerName  { get; set; } 
    /// <summary>
    /// Written by SetStatus as the OrderStatus value cast to byte.
    /// </summary>
    public byte  StatusId  { get; set; } 
    public int?  GeoRegionId  { get; set; } 
    public int?  VendingDeviceId  { get; set; } 
    public string  RestaurantOrderId  { get; set; } 
    public DateTime?  RestaurantDeliveryDateTimeUtc  { get; set; } 
    public byte?  Entrance  { get; set; } 
    public short?  Floor  { get; set; } 
    public short?  Apartment  { get; set; } 
    public string  DeliveringServiceOrderId  { get; set; } 
    public byte?  Cutlery  { get; set; } 
    public DateTime?  RestaurantPaymentDateTimeUtc  { get; set; } 
    public bool  IsPreOrder  { get; set; } 
    public bool  AsSoonAsPossibleAttribute  { get; set; } 
    public bool  SendToRestaurantImmediately  { get; set; } 
    public Guid?  GroupId  { get; set; } 
    public virtual CateringPoint  CateringPoint { get; set; }
    public virtual Client  Client { get; set; }
    public virtual User  CreatedByNavigation { get; set; }
    public virtual GeoRegion  GeoRegion { get; set; }
    public virtual OrderStaff  ParentOrder { get; set; }
    public virtual Staff  Staff { get; set; }
    public virtual DicOrderStaffStatus  Status { get; set; }
    public virtual Transaction  Transaction { get; set; }
    public virtual DicOrderType  Type { get; set; }
    public virtual VendingDevice  VendingDevice { get; set; }
    public virtual ICollection<ClientNotificationSend>  ClientNotificationSends { get; set; }
    public virtual ICollection<OrderStaff>  InverseParentOrder { get; set; }
    public virtual ICollection<OrderStaffMenu>  OrderStaffMenus { get; set; }
    public virtual ICollection<OrderStaffStatusHistory>  OrderStaffStatusHistories { get; set; }
    public virtual ICollection<OrderStaff_AimylogicReminder>  OrderStaff_AimylogicReminder { get; set; }
    public virtual ICollection<OrderStaff_Comment>  OrderStaff_Comment { get; set; }
    public virtual ICollection<OrderStaff_Dispute>  OrderStaff_Dispute { get; set; }
    public virtual ICollection<OrderStaff_LineCookTransaction>  OrderStaff_LineCookTransaction { get; set; }
    public virtual ICollection<Sms>  Sms { get; set; }
    public virtual ICollection<TransactionBase>  TransactionsBase { get; set; }
    /// <summary>
    /// StatusId is always overwritten, but a history row is added only when no existing entry has
    /// the same status. For statuses A → B → A, StatusId ends at A while the history holds one
    /// entry for A and one for B.
    /// </summary>
    public void SetStatus(int userId, OrderStatus status, string? message = null) {
        StatusId = (byte)status;
        AddOrderStaffStatusHistory(userId, status, message);
    }
    /// <summary>
    /// Checks only the entries currently in OrderStaffStatusHistories. A null message falls back to
    /// status.GetDescription(), and the timestamp is DateTime.UtcNow at the time of the call.
    /// </summary>
    private void AddOrderStaffStatusHistory(int userId, OrderStatus status, string? message = null) {
        if (OrderStaffStatusHistories.All(s => s.StatusId != (byte)status))
            OrderStaffStatusHistories.Add(new OrderStaffStatusHistory {
                CreatedBy = userId,
                StatusId = (byte)status,
                Message = message ?? status.GetDescription(),
                HistoryDateUtc = DateTime.UtcNow
            });
    }
    /// <summary>
    /// Example: lines of 150 × 2 and 100 × 1, plus a deleted line, sum to 400. A DiscountSum of 50
    /// gives 350, and a DiscountSum of 500 gives 0.
    /// </summary>
    public decimal GetSum()
    {
        // Deleted lines are skipped. A null OrderStaffMenus collection yields zero instead of
        // throwing.
        var sum = OrderStaffMenus?.Where(osm => !osm.IsDeleted).Sum(osm => osm.DishPrice * osm.DishCount) ?? decimal.Zero;
        var fullSum = sum - (DiscountSum ?? 0);
        // Keeps the result from going below zero when the discount exceeds the line total.
        fullSum = fullSum < 0 ? 0 : fullSum;
        return fullSum;
    }
    /// <summary>
    /// The first matching subclass arm wins. RegularOrderStaff maps to Ration, and any other
    /// subclass throws.
    /// </summary>
    public OrderDeliveryType OrderType => this switch {
        JoinDeliveryOrderStaff => OrderDeliveryType.JoinDelivery,
        RegularOrderStaff => OrderDeliveryType.Ration,
        VendingOrderStaff => OrderDeliveryType.Vending,
        TakeAwayOrderStaff => OrderDeliveryType.TakeAway,
        _ => throw new Exception("No Order Type!!!")
    };
    /// <summary>
    /// Example: Id 42 with no ClosedOrderId gives "42". Once ClosedOrderId is set, the Guid's
    /// string form is returned.
    /// </summary>
    public string JoinOrderIdentity => ClosedOrderId == null ? Id.ToString() : ClosedOrderId.ToString()!;
}
/// <summary>
/// Concrete subclass with no members of its own. OrderType maps it to OrderDeliveryType.Ration.
/// </summary>
[Serializable]
public class RegularOrderStaff : OrderStaff {
}
