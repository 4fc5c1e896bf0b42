/*
 * Model of a snapshot of a staff row. It repeats most Staff columns, stamps them with
 * ChandedDateUtc and UpdatedBy, and links back to the staff member through StaffId, while Id
 * numbers the snapshot itself.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class StaffHistory
    {
        /// <summary>
        /// This is the history row's own key; the staff member it describes is identified by
        /// StaffId, so the two values are not interchangeable.
        /// </summary>
        public int Id { get; set; }
        public int ClientId { get; set; }
        public decimal MaxBalance { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public bool IsDeleted { get; set; }
        public short ChargeRuleId { get; set; }
        public new bool СhargeOnWeekends { get; set; }
        public DateTime DateUpdatedUtc { get; set; }
        public string Email { get; set; }
        public string ClientStaffId { get; set; }
        public int TimeLimitFrom { get; set; }
        public int TimeLimitTo { get; set; }
        public decimal Compensation { get; set; }
        public short CompensationRuleId { get; set; }
        public bool CompensationOnWeekends { get; set; }
        public bool IsNotify { get; set; }
        public bool? IsAllowToBeFizik { get; set; }
        public DateTime ChandedDateUtc { get; set; }
        /// <summary>
        /// Points to the Staff row this snapshot belongs to, reachable through the Staff
        /// navigation.
        /// </summary>
        public int StaffId { get; set; }
        public TimeSpan? CompensationTimeStart { get; set; }
        public TimeSpan? CompensationTimeEnd { get; set; }
        public bool? IsCompensationTimeLimit { get; set; }
        public Guid? BindingId { get; set; }
        public int UpdatedBy { get; set; }
        public bool IsFizik { get; set; }
        public bool IsFizikBlocked { get; set; }
        public int? DeliveryAddressId { get; set; }
        public decimal? FizikLimit { get; set; }
        public decimal AccumulatedCompensationSum { get; set; }
        public bool IsCompensationAccumulated { get; set; }
        public bool CalculateForWeekends { get; set; }
        public decimal? DailyCompensation { get; set; }
        /// <summary>
        /// Nullable here, while Staff.CompensationType is a required short, so a snapshot may lack
        /// it.
        /// </summary>
        public short? CompensationType { get; set; }
        public bool IsNewFizikLimit { get; set; }
        public short? WorkDaysCount { get; set; }
        public string Phone { get; set; }

        public virtual DicChargeRule ChargeRule { get; set; }
        public virtual Client Client { get; set; }
        public virtual DicChargeRule CompensationRule { get; set; }
        public virtual Staff Staff { get; set; }
        /// <summary>
        /// UpdatedBy resolves to this User, the one recorded for the change.
        /// </summary>
        public virtual User UpdatedByNavigation { get; set; }
    }
}
