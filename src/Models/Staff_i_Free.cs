/*
 * Model linking a staff id to a GUID stored in guid_1c, with its own Id key.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class Staff_i_Free
    {
        public int Id { get; set; }
        public int StaffId { get; set; }
        public Guid guid_1c { get; set; }
    }
}
