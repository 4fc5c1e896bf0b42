/*
 * Marks one notification type that a client has opted out of. Deletion is an IsDeleted flag on the
 * row rather than removal of the row.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class UnsubscribedNotificationClient
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int NotificationTypeId { get; set; }
        public bool IsDeleted { get; set; }

        public virtual Client Client { get; set; }
        public virtual DicNotification NotificationType { get; set; }
    }
}
