/*
 * Link row joining an order to a bundle; the order refers back to it through its single
 * AlfaOrder_Bundle reference.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class AlfaOrder_Bundle
    {
        public int Id { get; set; }
        public int AlfaOrderId { get; set; }
        public int AlfaBundleId { get; set; }

        public virtual AlfaBundle AlfaBundle { get; set; }
        public virtual AlfaOrders AlfaOrder { get; set; }
    }
}
