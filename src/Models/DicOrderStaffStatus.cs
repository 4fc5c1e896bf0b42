/*
 * A status lookup for staff orders keyed by a byte Id. It lists the OrderStaffs and
 * OrderStaffStatusHistories that reference it, in two collections the constructor creates empty.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DicOrderStaffStatus
    {
        public DicOrderStaffStatus()
        {
            OrderStaffStatusHistories = new HashSet<OrderStaffStatusHistory>();
            OrderStaffs = new HashSet<OrderStaff>();
        }

        public byte Id { get; set; }
        public string StatusDescription { get; set; }

        public virtual ICollection<OrderStaffStatusHistory> OrderStaffStatusHistories { get; set; }
        public virtual ICollection<OrderStaff> OrderStaffs { get; set; }
    }
}
