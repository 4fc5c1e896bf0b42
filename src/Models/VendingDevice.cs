/*
 * A vending device sits at one catering point for one client and optionally records its creator.
 * Its orders and menus hang off it, and each menu lists dishes through VendingDevice_MenuDish
 * rows.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class VendingDevice
    {
        public VendingDevice()
        {
            OrderStaffs = new HashSet<OrderStaff>();
            VendingDevice_Menu = new HashSet<VendingDevice_Menu>();
        }

        public int Id { get; set; }
        public int CateringPointId { get; set; }
        public int ClientId { get; set; }
        public int? CreatedBy { get; set; }

        public virtual CateringPoint CateringPoint { get; set; }
        public virtual Client Client { get; set; }
        public virtual User CreatedByNavigation { get; set; }

        public virtual ICollection<OrderStaff> OrderStaffs { get; set; }
        public virtual ICollection<VendingDevice_Menu> VendingDevice_Menu { get; set; }
    }
}
