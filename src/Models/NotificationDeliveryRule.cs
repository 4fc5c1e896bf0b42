/*
 * Attaches one rule to a notification: a rule type and a free string Value. The class has no Id of
 * its own.
 */
#nullable disable
namespace telmeRex.MSSQL.Models;
public class NotificationDeliveryRule {
    public int  NotificationId  { get; set; } 
    public int  DicNotificationDeliveryRuleTypeId  { get; set; } 
    public string  Value  { get; set; } 
    public virtual DicNotificationDeliveryRuleType  DicNotificationDeliveryRuleType { get; set; }
    public virtual Notification  Notification { get; set; }
}
