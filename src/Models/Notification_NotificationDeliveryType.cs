/*
 * Links a notification to one delivery type through two ids. There is no separate Id property.
 */
#nullable disable
namespace telmeRex.MSSQL.Models;
public class Notification_NotificationDeliveryType {
    public int  NotificationId  { get; set; } 
    public int  DicNotificationDeliveryTypeId  { get; set; } 
    public virtual DicNotificationDeliveryType  DicNotificationDeliveryType { get; set; }
    public virtual Notification  Notification { get; set; }
}
