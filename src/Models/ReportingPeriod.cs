/*
 * Defines a reporting period for a client through int From, To and Type, a short ClosingPeriodDay
 * and a soft-delete flag. Reports holds the Report records whose PeriodId points here.
 */
using System;
using System.Collections.Generic;
#nullable disable
namespace telmeRex.MSSQL.Models;

public class ReportingPeriod
{
    public ReportingPeriod()
    {
        Reports = new HashSet<Report>();
    }

    public int Id { get; set; }

    public int ClientId { get; set; }

    public int From { get; set; }

    public int To { get; set; }

    public int Type { get; set; }

    public bool IsDeleted { get; set; }

    public short ClosingPeriodDay { get; set; }

    public virtual Client Client { get; set; } = null!;

    public virtual ICollection<Report> Reports { get; set; }
}
