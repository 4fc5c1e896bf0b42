/*
 * Makes vending orders a subtype of OrderStaff that adds no members.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    [Serializable]
    public class VendingOrderStaff : OrderStaff
    {
    }
}
