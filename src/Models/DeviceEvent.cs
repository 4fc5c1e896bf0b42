/*
 * Logs one event for a Device: a byte type code, the time it happened, a connection Guid and an IP
 * address.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public class DeviceEvent
    {
        public long Id { get; set; }
        public int DeviceId { get; set; }
        public byte Type { get; set; }
        public DateTime DateTime { get; set; }
        public Guid ConnectionId { get; set; }
        /// <summary>
        /// The address is stored as a long, not as text.
        /// </summary>
        public long IpAdress { get; set; }

        #region Reference navigation propert

        public virtual Device Device { get; set; }
        #endregion
    }
}
