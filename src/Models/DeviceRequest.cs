/*
 * Holds a request string queued for a Device, with a deletion flag and UTC times for when the
 * request started, was sent and got a response.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public class DeviceRequest
    {
        public long Id { get; set; }
        public int DeviceId { get; set; }
        public string Request { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime StartDateTimeUtc { get; set; }
        /// <summary>
        /// Only StartDateTimeUtc is required; the sent and response times are nullable.
        /// </summary>
        public DateTime? SentDateTimeUtc { get; set; }
        public DateTime? ResponseDateTimeUtc { get; set; }

        #region Reference navigation propert

        public virtual Device Device { get; set; }
        #endregion
    }
}
