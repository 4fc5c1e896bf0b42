/*
 * Model of a registration code issued to a staff member, with its creation time and a nullable
 * acceptance time.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class Staff_Registration_Code
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public DateTime DateCreatedUtc { get; set; }
        public int StaffId { get; set; }
        public DateTime? DateAcceptedUtc { get; set; }

        public virtual Staff Staff { get; set; }
    }
}
