/*
 * Delivery type dictionary entry; notifications connect to it through
 * Notification_NotificationDeliveryType link rows, which are collected here and start as an empty
 * set.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class DicNotificationDeliveryType
    {
        public DicNotificationDeliveryType()
        {
            Notification_NotificationDeliveryType = new HashSet<Notification_NotificationDeliveryType>();
        }

        public int Id { get; set; }

        public virtual ICollection<Notification_NotificationDeliveryType> Notification_NotificationDeliveryType { get; set; }
    }
}
