/*
 * An outgoing messenger notification for one setting. It holds the message text, the creation time
 * and an optional sent time, and its file attachments come through join rows in a collection that
 * starts empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class MessengerNotificationSend
    {
        public MessengerNotificationSend()
        {
            this.MessengerNotificationSend_Attachment = new HashSet<MessengerNotificationSend_Attachment>();
        }

        public int Id { get; set; }
        public int MessengerSettingId { get; set; }
        public string Message { get; set; }
        public DateTime CreatedDateUtc { get; set; }
        /// <summary>
        /// SentDateUtc is nullable, so a null value means no send time has been recorded.
        /// </summary>
        public DateTime? SentDateUtc { get; set; }

        public virtual MessengerNotificationSetting MessengerNotificationSettings { get; set; }
        public virtual ICollection<MessengerNotificationSend_Attachment> MessengerNotificationSend_Attachment { get; set; }
    }
}
