/*
 * Links a Device to a Report and records the date the report's period was closed; both ids have
 * navigation properties.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public class DeviceReport
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public DateTime PeriodClosedDate { get; set; }
        public int ReportId { get; set; }

        #region Reference navigation propert

        public virtual Device Device { get; set; }

        public virtual Report Report { get; set; }
        #endregion
    }
}
