/*
 * Model of one recorded change of a staff member's compensation settings, stamped with
 * ChandedDateUtc. Compensation, CompensationRuleId and CompensationOnWeekends are nullable here
 * though required on Staff, so a row may leave them empty.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class StaffCompensationHistory
    {
        public int Id { get; set; }
        public decimal? Compensation { get; set; }
        public short? CompensationRuleId { get; set; }
        public bool? CompensationOnWeekends { get; set; }
        public DateTime ChandedDateUtc { get; set; }
        public int StaffId { get; set; }
        public TimeSpan? CompensationTimeStart { get; set; }
        public TimeSpan? CompensationTimeEnd { get; set; }
        public bool? IsCompensationTimeLimit { get; set; }

        public virtual DicChargeRule CompensationRule { get; set; }
        public virtual Staff Staff { get; set; }
    }
}
