/*
 * Model of a staff settings set scheduled ahead. It repeats most Staff columns and adds
 * StartDateTimeUtc, creation data, ProcessedDateUtc, DeletedDateUtc and an optional CardId. It
 * links to the staff member, the client, both charge rules, a delivery address and the creating
 * user.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class Staff_FutureSetting
    {
        /// <summary>
        /// This is the scheduled row's own key, while StaffId names the staff member it belongs to.
        /// </summary>
        public int Id { get; set; }
        public int StaffId { get; set; }
        public DateTime CreatedDateUtc { get; set; }
        /// <summary>
        /// CreatedBy resolves to the user in CreatedByNavigation.
        /// </summary>
        public int CreatedBy { get; set; }
        /// <summary>
        /// Required, unlike ProcessedDateUtc and DeletedDateUtc, which are nullable and can stay
        /// empty.
        /// </summary>
        public DateTime StartDateTimeUtc { get; set; }
        public DateTime? ProcessedDateUtc { get; set; }
        public DateTime? DeletedDateUtc { get; set; }
        public int ClientId { get; set; }
        public decimal MaxBalance { get; set; }
        public decimal? FizikLimit { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// IsDeleted is one of the copied staff columns, and DeletedDateUtc above is a separate
        /// column of this row itself.
        /// </summary>
        public bool IsDeleted { get; set; }
        public short ChargeRuleId { get; set; }
        public new bool СhargeOnWeekends { get; set; }
        public string ClientStaffId { get; set; }
        public int TimeLimitFrom { get; set; }
        public int TimeLimitTo { get; set; }
        public decimal Compensation { get; set; }
        public short CompensationRuleId { get; set; }
        public bool CompensationOnWeekends { get; set; }
        public bool IsNotify { get; set; }
        public bool? IsAllowToBeFizik { get; set; }
        public TimeSpan? CompensationTimeStart { get; set; }
        public TimeSpan? CompensationTimeEnd { get; set; }
        public bool? IsCompensationTimeLimit { get; set; }
        public string Phone { get; set; }
        public bool IsFizik { get; set; }
        public bool IsFizikBlocked { get; set; }
        public int? DeliveryAddressId { get; set; }
        public short CompensationType { get; set; }
        public decimal? DailyCompensation { get; set; }
        /// <summary>
        /// Nullable here though required on Staff, so a scheduled row can leave the accumulated sum
        /// unset; IsOnVacation below is nullable in the same way.
        /// </summary>
        public decimal? AccumulatedCompensationSum { get; set; }
        public bool IsCompensationAccumulated { get; set; }
        public string HomeAddress { get; set; }
        public DateTime? Birthday { get; set; }
        public bool CalculateForWeekends { get; set; }
        public short? WorkDaysCount { get; set; }
        public long? CardId { get; set; }
        public string VacationComment { get; set; }
        public bool? IsOnVacation { get; set; }

        public virtual DicChargeRule ChargeRule { get; set; }
        public virtual Client Client { get; set; }
        public virtual DicChargeRule CompensationRule { get; set; }
        public virtual User CreatedByNavigation { get; set; }
        public virtual DeliveryAddress DeliveryAddress { get; set; }
        public virtual Staff Staff { get; set; }
    }
}
