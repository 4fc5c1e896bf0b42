/*
 * Holds a named template Body, optionally tied to a DicNotification through the nullable
 * NotificationTypeId.
 */
#nullable disable
namespace telmeRex.MSSQL.Models;
public class NotificationTemplate {
    public int  Id  { get; set; } 
    public string  Name  { get; set; } 
    public int?  NotificationTypeId  { get; set; } 
    public string  Body  { get; set; } 
    public virtual DicNotification  NotificationType { get; set; }
}
