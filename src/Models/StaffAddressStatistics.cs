/*
 * Model of a per-date statistics row with an optional count of geo position requests.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class StaffAddressStatistics
    {
        public DateTime StatDate { get; set; }
        public int? GeoPositionRequests { get; set; }
    }
}
