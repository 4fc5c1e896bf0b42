/*
 * Holds one notification with its status, content type, content, creator and creation time, plus
 * collections of delivery rules, per-user detail records and links to delivery types. The
 * constructor fills all three collections with empty HashSets, so callers can add related items to
 * a new instance without a null check. Status and DicNotificationContentTypeId are plain ints, and
 * the matching referenced records sit in StatusNavigation and DicNotificationContentType.
 */
using System;
using System.Collections.Generic;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class Notification {
    public Notification() {
        NotificationDeliveryRules = new HashSet<NotificationDeliveryRule>();
        NotificationDetails = new HashSet<NotificationDetail>();
        Notification_NotificationDeliveryType = new HashSet<Notification_NotificationDeliveryType>();
    }
    public int  Id  { get; set; } 
    public int  Status  { get; set; } 
    public string  Name  { get; set; } 
    public string  Description  { get; set; } 
    public int  DicNotificationContentTypeId  { get; set; } 
    public string  Content  { get; set; } 
    public int  CreatedBy  { get; set; } 
    public DateTime  CreatedUtc  { get; set; } 
    public int  MaxSendNumber  { get; set; } 
    public virtual User  CreatedByNavigation { get; set; }
    public virtual DicNotificationContentType  DicNotificationContentType { get; set; }
    public virtual DicNotificationStatus  StatusNavigation { get; set; }
    public virtual ICollection<NotificationDeliveryRule>  NotificationDeliveryRules { get; set; }
    public virtual ICollection<NotificationDetail>  NotificationDetails { get; set; }
    public virtual ICollection<Notification_NotificationDeliveryType>  Notification_NotificationDeliveryType { get; set; }
}
