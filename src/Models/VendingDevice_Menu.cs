/*
 * Menu of one vending device that optionally records its creator and names its client-menu dishes
 * through VendingDevice_MenuDish link rows, a collection that starts empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class VendingDevice_Menu
    {
        public VendingDevice_Menu()
        {
            VendingDevice_MenuDish = new HashSet<VendingDevice_MenuDish>();
        }

        public int Id { get; set; }
        public int VendingDeviceId { get; set; }
        public int? CreatedBy { get; set; }

        public virtual User CreatedByNavigation { get; set; }
        public virtual VendingDevice VendingDevice { get; set; }

        public virtual ICollection<VendingDevice_MenuDish> VendingDevice_MenuDish { get; set; }
    }
}
