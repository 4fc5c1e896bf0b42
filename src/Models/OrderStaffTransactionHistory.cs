/*
 * Pairs an order with a transaction. TransactionId is nullable, and the class has no Id of its
 * own.
 */
#nullable disable
namespace telmeRex.MSSQL.Models;
public class OrderStaffTransactionHistory {
    public int  OrderStaffId  { get; set; } 
    public long?  TransactionId  { get; set; } 
    public virtual OrderStaff  OrderStaff { get; set; }
    public virtual Transaction  Transaction { get; set; }
}
