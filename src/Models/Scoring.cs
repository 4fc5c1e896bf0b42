/*
 * Records one points event from a device at a catering point, with PointAmount, ScoringBalance, a
 * short Error code and an optional card, staff member and prize.
 */
using System;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class Scoring {
    public int  Id  { get; set; } 
    public long?  CardId  { get; set; } 
    public int  PointAmount  { get; set; } 
    public int  DeviceScoringId  { get; set; } 
    public int  DeviceId  { get; set; } 
    public int  CateringPointId  { get; set; } 
    public int  ScoringBalance  { get; set; } 
    public short  Error  { get; set; } 
    /// <summary>
    /// PrizeId references LoyaltyRules through the Prize property. DeviceScoringId and
    /// DeviceTransactionId have no navigation property.
    /// </summary>
    public int?  PrizeId  { get; set; } 
    public int?  DeviceTransactionId  { get; set; } 
    public DateTime  CreatedUtc  { get; set; } 
    /// <summary>
    /// CreatedDeviceDate is kept apart from the server-side CreatedUtc.
    /// </summary>
    public DateTime  CreatedDeviceDate  { get; set; } 
    public int?  StaffId  { get; set; } 
    public virtual Cards  Card { get; set; }
    public virtual CateringPoint  CateringPoint { get; set; }
    public virtual Device  Device { get; set; }
    public virtual LoyaltyRules  Prize { get; set; }
    public virtual Staff  Staff { get; set; }
}
