/*
 * Stores a command string with its time and an optional device id, which has no navigation
 * property.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public class DeviceLog
    {
        public int Id { get; set; }

        public string Command { get; set; }

        public DateTime DateTime { get; set; }

        public int? DeviceId { get; set; }
    }
}
