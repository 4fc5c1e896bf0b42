/*
 * Records one top-up of an Amount onto a card by a staff member, tied to a staff account history
 * entry.
 */
using System;
using System.Collections.Generic;
#nullable disable
namespace telmeRex.MSSQL.Models;

public class Refill
{
    public Refill()
    {
        CardMasks = new HashSet<CardMask>();
    }

    public int Id { get; set; }

    public decimal Amount { get; set; }

    public long CardId { get; set; }

    public int StaffId { get; set; }

    public int StaffAccountHistoryId { get; set; }

    /// <summary>
    /// FillDateDeviceUtc is optional and separate from the required CreatedDateUtc.
    /// </summary>
    public DateTime? FillDateDeviceUtc { get; set; }

    public int? CateringPointId { get; set; }

    public DateTime CreatedDateUtc { get; set; }

    public DateTime? UpdatedDateUtc { get; set; }

    public int? CreatedBy { get; set; }

    /// <summary>
    /// Card, Staff and StaffAccountHistory use null! because their ids are non-nullable.
    /// CateringPoint and CreatedByNavigation are nullable to match their nullable ids.
    /// </summary>
    public virtual Cards Card { get; set; } = null!;

    public virtual CateringPoint? CateringPoint { get; set; }

    public virtual User? CreatedByNavigation { get; set; }

    public virtual Staff Staff { get; set; } = null!;

    public virtual StaffAccountHistory StaffAccountHistory { get; set; } = null!;

    public virtual ICollection<CardMask> CardMasks { get; set; }
}
