/*
 * A notification group keyed by the NotificationGroupType enum, with a name and a priority.
 */
namespace telmeRex.MSSQL.Models
{
    public class DicNotificationGroup
    {
        public NotificationGroupType Id { get; set; }

        public string Name { get; set; }

        public int Priority { get; set; }
    }
}
