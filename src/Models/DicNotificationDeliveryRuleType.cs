/*
 * Dictionary entry for a delivery rule type; the NotificationDeliveryRule rows using it are
 * collected on the entry, starting as an empty set.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class DicNotificationDeliveryRuleType
    {
        public DicNotificationDeliveryRuleType()
        {
            NotificationDeliveryRules = new HashSet<NotificationDeliveryRule>();
        }

        public int Id { get; set; }

        public virtual ICollection<NotificationDeliveryRule> NotificationDeliveryRules { get; set; }
    }
}
