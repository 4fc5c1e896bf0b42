/*
 * Holds one catering point's temporary-closure setting: an optional on/off flag and an optional
 * date range.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class TemporarilyClosed
    {
        public int CateringPointId { get; set; }
        public bool? IsEnabled { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }

        public virtual CateringPoint CateringPoint { get; set; }
    }
}
