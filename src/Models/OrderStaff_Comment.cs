/*
 * Links an order to a Message by its long MessageId.
 */
#nullable disable
namespace telmeRex.MSSQL.Models;
public class OrderStaff_Comment {
    public int  OrderStaffId  { get; set; } 
    public long  MessageId  { get; set; } 
    public virtual Message  Message { get; set; }
    public virtual OrderStaff  OrderStaff { get; set; }
}
