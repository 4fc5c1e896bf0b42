/*
 * Pairs a user with a ReportId; only the user side has a reference.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class User_Report
    {
        public int UserId { get; set; }
        public int ReportId { get; set; }

        public virtual User User { get; set; }
    }
}
