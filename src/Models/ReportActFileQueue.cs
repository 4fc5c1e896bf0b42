/*
 * Holds a queue entry for a report. The nullable ProcessedUtc and DeletedUtc stay empty until they
 * are set.
 */
using System;
#nullable disable
namespace telmeRex.MSSQL.Models;

public class ReportActFileQueue
{
    public long Id { get; set; }

    public int ReportId { get; set; }

    public DateTime CreatedUtc { get; set; }

    public DateTime? ProcessedUtc { get; set; }

    public DateTime? DeletedUtc { get; set; }

    public virtual Report Report { get; set; } = null!;
}
