/*
 * A join row that links a messenger notification to a FileStore attachment by their two int ids.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class MessengerNotificationSend_Attachment
    {
        public int NotificationId { get; set; }
        public int AttachmentId { get; set; }

        public virtual FileStore Attachment { get; set; }
        public virtual MessengerNotificationSend Notification { get; set; }
    }
}
