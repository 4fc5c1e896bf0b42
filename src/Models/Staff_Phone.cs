/*
 * Model of a phone number of a staff member with an update time and an IsDeleted flag.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class Staff_Phone
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public string Phone { get; set; }
        public DateTime DateUpdated { get; set; }
        public bool IsDeleted { get; set; }

        public virtual Staff Staff { get; set; }
    }
}
