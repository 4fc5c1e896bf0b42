/*
 * A lookup of charge rules keyed by a short Id with a name. Staff, StaffHistory and
 * Staff_FutureSetting each reference a rule in two separate roles. The class therefore holds a
 * pair of collections per entity, split into a charge-rule side and a compensation-rule side, plus
 * one more for StaffCompensationHistory. The constructor creates all seven collections empty.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DicChargeRule
    {
        public DicChargeRule()
        {
            StaffChargeRules = new HashSet<Staff>();
            StaffCompensationHistories = new HashSet<StaffCompensationHistory>();
            StaffCompensationRules = new HashSet<Staff>();
            StaffHistoryChargeRules = new HashSet<StaffHistory>();
            StaffHistoryCompensationRules = new HashSet<StaffHistory>();
            Staff_FutureSettingChargeRule = new HashSet<Staff_FutureSetting>();
            Staff_FutureSettingCompensationRule = new HashSet<Staff_FutureSetting>();
        }

        public short Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<Staff> StaffChargeRules { get; set; }
        public virtual ICollection<StaffCompensationHistory> StaffCompensationHistories { get; set; }
        public virtual ICollection<Staff> StaffCompensationRules { get; set; }
        public virtual ICollection<StaffHistory> StaffHistoryChargeRules { get; set; }
        public virtual ICollection<StaffHistory> StaffHistoryCompensationRules { get; set; }
        public virtual ICollection<Staff_FutureSetting> Staff_FutureSettingChargeRule { get; set; }
        public virtual ICollection<Staff_FutureSetting> Staff_FutureSettingCompensationRule { get; set; }
    }
}
