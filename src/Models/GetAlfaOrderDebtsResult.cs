/*
 * The row shape of a debts query: an id, a 64-bit transaction id, and optional price, staff,
 * client and last-order-for-cart-item values. No key is declared.
 */
using System;
namespace telmeRex.MSSQL.Models
{
    public partial class GetAlfaOrderDebtsResult
    {
        public Nullable<int> StaffId { get; set; }
        public int Id { get; set; }
        public long TransactionId { get; set; }
        public Nullable<long> Price { get; set; }
        public Nullable<int> LastAlfaOrderForCartItem { get; set; }
        public Nullable<int> ClientId { get; set; }
    }
}
