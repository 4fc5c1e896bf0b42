/*
 * Holds a named file with its raw bytes stored in the row. Client notifications, dish images,
 * message attachments and messenger-notification attachments all reference it. The constructor
 * starts all four referencing collections empty.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class FileStore
    {
        public FileStore()
        {
            Notifications = new HashSet<ClientNotificationSend>();
            this.MenuClientDishes_Image = new HashSet<MenuClientDishes_Image>();
            this.Message_Attachment = new HashSet<Message_Attachment>();
            this.MessengerNotificationSend_Attachment = new HashSet<MessengerNotificationSend_Attachment>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Bytes is an ordinary column, so materialising a FileStore reads the whole file content
        /// along with its name.
        /// </summary>
        public byte[] Bytes { get; set; }

        public virtual ICollection<ClientNotificationSend> Notifications { get; set; }
        public virtual ICollection<MenuClientDishes_Image> MenuClientDishes_Image { get; set; }
        public virtual ICollection<Message_Attachment> Message_Attachment { get; set; }
        public virtual ICollection<MessengerNotificationSend_Attachment> MessengerNotificationSend_Attachment { get; set; }
    }
}
