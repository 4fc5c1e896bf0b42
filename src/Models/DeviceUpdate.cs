/*
 * Records a version number assigned to a device, who created the entry and when, a start time, and
 * nullable request and confirmation times.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public class DeviceUpdate
    {
        public long Id { get; set; }
        /// <summary>
        /// DeviceId has no navigation property here; only CreatedBy resolves, to a User.
        /// </summary>
        public int DeviceId { get; set; }
        public int VersionNumber { get; set; }

        public System.DateTime CreatedUtc { get; set; }

        public int CreatedBy { get; set; }

        public System.DateTime StartDateUtc { get; set; }

        public Nullable<System.DateTime> RequestDateUtc { get; set; }

        public Nullable<System.DateTime> ConfirmDateUtc { get; set; }

        public virtual User CreatedByNavigation { get; set; }

    }
}
