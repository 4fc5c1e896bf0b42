/*
 * Holds a payment order for a staff member at a catering point, with an optional card, a decimal
 * Sum and a short Status that has no referenced record. The constructor fills the notification and
 * Sms collections with empty HashSets.
 */
using System;
using System.Collections.Generic;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class PaymentOrder {
    public PaymentOrder() {
        ClientNotificationSends = new HashSet<ClientNotificationSend>();
        Sms = new HashSet<Sms>();
    }
    public int  Id  { get; set; } 
    public int  StaffId  { get; set; } 
    public long?  CardId  { get; set; } 
    public decimal  Sum  { get; set; } 
    /// <summary>
    /// Unlike TypeId, Status has no navigation property.
    /// </summary>
    public short  Status  { get; set; } 
    public int  CateringPointId  { get; set; } 
    public int  CreatedBy  { get; set; } 
    /// <summary>
    /// CreatedBy is required, while UpdatedBy is nullable, so UpdatedByNavigation can be null for
    /// orders that were never updated.
    /// </summary>
    public int?  UpdatedBy  { get; set; } 
    public DateTime  CreatedUtc  { get; set; } 
    public DateTime  UpdatedUtc  { get; set; } 
    public string  Phone  { get; set; } 
    public string  Address  { get; set; } 
    public string  CustomerName  { get; set; } 
    public string  RestaurantOrderId  { get; set; } 
    /// <summary>
    /// ConfirmationId, ConfirmedUtc and ConfirmationCode are all independent nullable or string
    /// fields. No code here sets them together.
    /// </summary>
    public Guid?  ConfirmationId  { get; set; } 
    public DateTime?  ConfirmedUtc  { get; set; } 
    public long?  TransactionId  { get; set; } 
    public string  CancelingReason  { get; set; } 
    /// <summary>
    /// TypeId is a byte that pairs with the Type reference to DicPaymentOrderType.
    /// </summary>
    public byte TypeId  { get; set; } 
    public string ConfirmationCode { get; set; } 
    public virtual Cards  Card { get; set; }
    public virtual CateringPoint  CateringPoint { get; set; }
    public virtual User  CreatedByNavigation { get; set; }
    public virtual Staff  Staff { get; set; }
    public virtual Transaction  Transaction { get; set; }
    public virtual DicPaymentOrderType  Type { get; set; }
    public virtual User  UpdatedByNavigation { get; set; }
    public virtual ICollection<ClientNotificationSend>  ClientNotificationSends { get; set; }
    public virtual ICollection<Sms>  Sms { get; set; }
}
