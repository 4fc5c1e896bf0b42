/*
 * A notification type lookup with a name, subject text, description, role id and priority. It also
 * has flags for whether clients may unsubscribe and whether it is for delivery. It may belong to a
 * DicNotificationGroup and lists its sends, client notifications, templates and unsubscriptions.
 * The constructor creates all five collections empty.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DicNotification
    {
        public DicNotification()
        {
            ClientNotificationSends = new HashSet<ClientNotificationSend>();
            ClientNotifications = new HashSet<ClientNotification>();
            NotificationTemplates = new HashSet<NotificationTemplate>();
            UnsubscribedNotificationClients = new HashSet<UnsubscribedNotificationClient>();
            UnsubscribedNotifications = new HashSet<UnsubscribedNotification>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string SubjectText { get; set; }
        public bool IsUnsubscribable { get; set; }
        public string RoleId { get; set; }
        public bool IsDelivery { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// GroupId is nullable, so a notification can have no group. Its enum type matches the Id
        /// type of DicNotificationGroup, which Group resolves to.
        /// </summary>
        public NotificationGroupType? GroupId { get; set; }

        public virtual DicNotificationGroup Group { get; set; }
        /// <summary>
        /// This Priority is separate from the group's own Priority field.
        /// </summary>
        public int Priority { get; set; }

        public virtual ICollection<ClientNotificationSend> ClientNotificationSends { get; set; }
        public virtual ICollection<ClientNotification> ClientNotifications { get; set; }
        public virtual ICollection<NotificationTemplate> NotificationTemplates { get; set; }
        public virtual ICollection<UnsubscribedNotificationClient> UnsubscribedNotificationClients { get; set; }
        public virtual ICollection<UnsubscribedNotification> UnsubscribedNotifications { get; set; }
    }
}
