/*
 * Notification status dictionary entry; the notifications in this status are collected here, empty
 * until added or loaded.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class DicNotificationStatus
    {
        public DicNotificationStatus()
        {
            Notifications = new HashSet<Notification>();
        }

        public int Id { get; set; }

        public virtual ICollection<Notification> Notifications { get; set; }
    }
}
