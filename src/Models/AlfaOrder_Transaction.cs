/*
 * Link row joining an Alfa order to a transaction; here the transaction id is a long rather than
 * an int.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class AlfaOrder_Transaction
    {
        public int Id { get; set; }
        public int AlfaOrderId { get; set; }
        public long TransactionId { get; set; }

        public virtual AlfaOrders AlfaOrder { get; set; }
        public virtual Transaction Transaction { get; set; }
    }
}
