/*
 * Holds one take-away time window for a catering point on a given DayOfWeek. From is required and
 * To is optional, with separate DayAndNight and IsDeleted flags.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_TakeAwayPeriods
{
    public int Id { get; set; }

    public int CateringPointId { get; set; }

    public TimeSpan From { get; set; }

    public TimeSpan? To { get; set; }

    public bool IsDeleted { get; set; }

    public short DayOfWeek { get; set; }

    public bool DayAndNight { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }
}
