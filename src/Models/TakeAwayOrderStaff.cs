/*
 * Subtype of OrderStaff for takeaway orders that adds no members of its own; it is marked
 * Serializable.
 */
#nullable disable

using System;

namespace telmeRex.MSSQL.Models
{
    [Serializable]
    public class TakeAwayOrderStaff : OrderStaff
    {
        public TakeAwayOrderStaff()
        { }
    }
}
