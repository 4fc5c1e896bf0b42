/*
 * One history entry of an Alfa order: an entry type id, an amount and its UTC time, linked back to
 * the order.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class AlfaOrderHistory
    {
        public int Id { get; set; }
        public int AlfaOrderId { get; set; }
        public int HistoryTypeId { get; set; }
        public long Amount { get; set; }
        public DateTime DateTimeUtc { get; set; }

        public virtual AlfaOrders AlfaOrder { get; set; }
    }
}
