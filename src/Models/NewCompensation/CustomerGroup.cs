/*
 * Membership row putting one staff member into one group, with both ids required and its own
 * IsDeleted flag.
 */
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Models.NewCompensation
{
    public partial class CustomerGroup
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public int GroupId { get; set; }
        public bool IsDeleted { get; set; }

        public virtual Group Group { get; set; }
        public virtual Staff Staff { get; set; }
    }
}
