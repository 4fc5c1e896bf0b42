/*
 * Records one logged action: the optional user, the UTC time, and the area, controller and action
 * names with their parameters as a single string.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class UserActivityLog
    {
        public UserActivityLog()
        {
        }

        public int Id { get; set; }
        public int? UserId { get; set; }
        public DateTime DateTimeUtc { get; set; }
        public string AreaName { get; set; }
        public string ControllerName { get; set; }
        public string ActionName { get; set; }
        public string ActionParameters { get; set; }

        public virtual User User { get; set; }
    }
}
