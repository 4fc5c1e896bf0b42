/*
 * Links an order to a Dispute by their two ids.
 */
#nullable disable
namespace telmeRex.MSSQL.Models;
public class OrderStaff_Dispute {
    public int  OrderStaffId  { get; set; } 
    public int  DisputeId  { get; set; } 
    public virtual Dispute  Dispute { get; set; }
    public virtual OrderStaff  OrderStaff { get; set; }
}
