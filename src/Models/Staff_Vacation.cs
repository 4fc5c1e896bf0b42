/*
 * Model of a vacation period of a staff member from DateFrom to DateTo, with a comment, creation
 * time, creating user id and a nullable CanceledDate.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class Staff_Vacation
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public string VacationComment { get; set; }
        public DateTime CreatedUtc { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? CanceledDate { get; set; }

        public virtual User User { get; set; }
        public virtual Staff Staff { get; set; }
    }
}
