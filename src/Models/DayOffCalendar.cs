/*
 * Lists day-off dates, one DateTime per row keyed by a long Id.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public class DayOffCalendar
    {
        public long Id { get; set; }
        public DateTime Date { get; set; }
    }
}
