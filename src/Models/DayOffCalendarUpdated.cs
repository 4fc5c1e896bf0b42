/*
 * Holds a single UTC timestamp, LatestUpdateDateUtc, and has no key property.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public class DayOffCalendarUpdated
    {
        public DateTime LatestUpdateDateUtc { get; set; }
    }
}
