/*
 * An order type lookup keyed by a byte Id, listing its OrderStaffs in a collection the constructor
 * creates empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DicOrderType
    {
        public DicOrderType()
        {
            OrderStaffs = new HashSet<OrderStaff>();
        }

        public byte Id { get; set; }
        public string Type { get; set; }

        public virtual ICollection<OrderStaff> OrderStaffs { get; set; }
    }
}
