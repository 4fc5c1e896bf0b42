/*
 * Records one incoming payment for a Client1. The amount is an int SumInKop, and Income is a
 * nullable three-state flag.
 */
using System;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class Payment {
    public int  Id  { get; set; } 
    public int  ClientId  { get; set; } 
    public int  SumInKop  { get; set; } 
    public DateTime  DateTime  { get; set; } 
    public bool  IsProcessed  { get; set; } 
    /// <summary>
    /// Id1C and ContractId_1C are free strings with no referenced record.
    /// </summary>
    public string  Id1C  { get; set; } 
    public bool?  Income  { get; set; } 
    public string  ContractId_1C  { get; set; } 
    public DateTime?  ReceivedDateTimeUtc  { get; set; } 
    public virtual Client1  Client { get; set; }
}
