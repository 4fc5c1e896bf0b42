/*
 * Marks one notification type that a staff member has opted out of. Deletion is an IsDeleted flag
 * on the row rather than removal of the row.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class UnsubscribedNotification
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public int NotificationTypeId { get; set; }
        public bool IsDeleted { get; set; }

        public virtual DicNotification NotificationType { get; set; }
        public virtual Staff Staff { get; set; }
    }
}
