/*
 * Holds a report for one client over PeriodStart to PeriodEnd, tied to a ReportingPeriod, with
 * device reports, act file queue entries and two separate Transaction collections.
 */
using System;
using System.Collections.Generic;
#nullable disable
namespace telmeRex.MSSQL.Models;

public class Report
{
    public Report()
    {
        DeviceReports = new HashSet<DeviceReport>();
        TransactionOrganisationReports = new HashSet<Transaction>();
        TransactionRestourantReports = new HashSet<Transaction>();
        ReportActFileQueue = new HashSet<ReportActFileQueue>();
    }

    public int Id { get; set; }

    public int ClientId { get; set; }

    public DateTime PeriodStart { get; set; }

    public DateTime PeriodEnd { get; set; }

    /// <summary>
    /// CloseDate stays null until it is set.
    /// </summary>
    public DateTime? CloseDate { get; set; }

    public int PeriodId { get; set; }

    public virtual Client Client { get; set; } = null!;

    public virtual ReportingPeriod Period { get; set; } = null!;

    public virtual ICollection<DeviceReport> DeviceReports { get; set; }

    /// <summary>
    /// Transaction relates to Report twice, once on the organisation side and once on the
    /// restaurant side, so a transaction may appear in either collection.
    /// </summary>
    public virtual ICollection<Transaction> TransactionOrganisationReports { get; set; }

    public virtual ICollection<Transaction> TransactionRestourantReports { get; set; }

    public virtual ICollection<ReportActFileQueue> ReportActFileQueue { get; set; }
}
