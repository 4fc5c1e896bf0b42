/*
 * Links a client to a notification type, holding the optional email and mobile number targets as
 * one string each.
 */
namespace telmeRex.MSSQL.Models;

public partial class ClientNotification
{
    public int ClientId { get; set; }

    public int NotificationId { get; set; }

    public string? Emails { get; set; }

    public string? MobileNumbers { get; set; }

    public virtual Client Client { get; set; } = null!;

    public virtual DicNotification Notification { get; set; } = null!;
}
