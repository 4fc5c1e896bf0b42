/*
 * Holds a client report for a period with act and bill numbers and processing, payment and
 * acceptance times. It references Client1, not Client, and its PaidSum is a non-null decimal.
 */
using System;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class Report1 {
    public int  Id  { get; set; } 
    public int  ClientId  { get; set; } 
    public DateTime  PeriodStart  { get; set; } 
    public DateTime  PeriodEnd  { get; set; } 
    public DateTime?  CloseDate  { get; set; } 
    public string  ActNumber  { get; set; } 
    public string  BillNumber  { get; set; } 
    public DateTime?  ProcessedDateUtc  { get; set; } 
    public DateTime?  PaidDateUtc  { get; set; } 
    public decimal  PaidSum  { get; set; } 
    public DateTime?  AcceptedDateUtc  { get; set; } 
    public virtual Client1  Client { get; set; }
}
