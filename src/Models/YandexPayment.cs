/*
 * Payment row tied to one required staff member, and optionally to a staff account history entry
 * and to the user who created it.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class YandexPayment
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public int? StaffAccountHistoryId { get; set; }
        public int? CreatedBy { get; set; }

        public virtual User CreatedByNavigation { get; set; }
        public virtual Staff Staff { get; set; }
        public virtual StaffAccountHistory StaffAccountHistory { get; set; }
    }
}
