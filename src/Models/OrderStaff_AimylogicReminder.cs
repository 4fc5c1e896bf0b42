/*
 * Tracks call attempts for an order: a CallJobId string, a phone number and AttemptsCount.
 * FinishedAt stays null until it is set.
 */
using System;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class OrderStaff_AimylogicReminder {
    public int  Id  { get; set; } 
    public int  OrderStaffId  { get; set; } 
    public DateTime  CreatedUtc  { get; set; } 
    public DateTime  UpdatedUtc  { get; set; } 
    public string  CallJobId  { get; set; } 
    public string  Phone  { get; set; } 
    public int  AttemptsCount  { get; set; } 
    public DateTime?  FinishedAt  { get; set; } 
    public virtual OrderStaff  OrderStaff { get; set; }
}
