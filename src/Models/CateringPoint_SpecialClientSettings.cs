/*
 * Holds settings for one client at one catering point: a required CommitTime, CommitDays and
 * ShippingCost, plus optional Friday and next-day pre-order times. Rows carry IsDeleted and
 * reference both the point and the client.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_SpecialClientSettings
{
    public int Id { get; set; }

    public int CateringPointId { get; set; }

    public int ClientId { get; set; }

    public TimeSpan CommitTime { get; set; }

    public bool IsDeleted { get; set; }

    public int CommitDays { get; set; }

    public decimal ShippingCost { get; set; }

    public TimeSpan? FridayPreOrderTime { get; set; }

    public TimeSpan? NextDayPreOrderTime { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }

    public virtual Client Client { get; set; }
}
