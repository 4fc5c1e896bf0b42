/*
 * Model of a staff member's balance keyed by StaffId, stamped with a UTC time.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class Staff_Balance
    {
        public int StaffId { get; set; }
        public decimal Balance { get; set; }
        public DateTime DateTimeUtc { get; set; }

        public virtual Staff Staff { get; set; }
    }
}
