/*
 * Model of a staff member's account balance keyed by StaffId, with a byte-array Version, a
 * soft-delete flag, and created and updated times.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class StaffAccount
    {
        public decimal Balance { get; set; }
        public int StaffId { get; set; }
        public byte[] Version { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }

        public virtual Staff Staff { get; set; }
    }
}
