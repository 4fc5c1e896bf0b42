/*
 * Records one operation with its time, numeric type and Sum, tied to a required staff member.
 */
using System;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class OperationsReport {
    public int  Id  { get; set; } 
    public DateTime  DateTimeUtc  { get; set; } 
    public int  OperationType  { get; set; } 
    public decimal  Sum  { get; set; } 
    public int  StaffId  { get; set; } 
    public virtual Staff  Staff { get; set; }
    /// <summary>
    /// The links from here down are all optional, each as a nullable id with its reference;
    /// TransactionId is a long, unlike the other int ids.
    /// </summary>
    public int? AlfaOrdersId  { get; set; } 
    public virtual AlfaOrders  AlfaOrders { get; set; }
    public long? TransactionId  { get; set; } 
    public virtual Transaction  Transaction { get; set; }
    public int? OrderStaffId  { get; set; } 
    public virtual OrderStaff  OrderStaff { get; set; }
    public int? CateringPointId  { get; set; } 
    public virtual CateringPoint  CateringPoint { get; set; }
}
