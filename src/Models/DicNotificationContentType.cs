/*
 * Notification content type dictionary entry keyed by Id, gathering the notifications of that type
 * in a collection that starts empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class DicNotificationContentType
    {
        public DicNotificationContentType()
        {
            Notifications = new HashSet<Notification>();
        }

        public int Id { get; set; }

        public virtual ICollection<Notification> Notifications { get; set; }
    }
}
