/*
 * Stores a raw Data string with a long Id and a time.
 */
using System;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class RawLog {
    public long  Id  { get; set; } 
    public string  Data  { get; set; } 
    public DateTime  DateTime  { get; set; } 
}
