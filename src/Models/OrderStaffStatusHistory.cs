/*
 * Holds one entry of an order's status history. OrderStaff.AddOrderStaffStatusHistory creates
 * these entries with a byte StatusId, a message, the user id and a UTC time.
 */
using System;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class OrderStaffStatusHistory {
    public int  Id  { get; set; } 
    public int  OrderStaffId  { get; set; } 
    public byte  StatusId  { get; set; } 
    public string  Message  { get; set; } 
    public int  CreatedBy  { get; set; } 
    public DateTime  HistoryDateUtc  { get; set; } 
    public virtual User  CreatedByNavigation { get; set; }
    public virtual OrderStaff  OrderStaff { get; set; }
    public virtual DicOrderStaffStatus  Status { get; set; }
}
