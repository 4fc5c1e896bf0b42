/*
 * Payment record for one Client and ClientGroup over a period from PeriodStart to PeriodEnd;
 * TotalSum is a stored column of its own and is not computed in this class from CabinetPrice and
 * CabinetCount.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class CabinetPayments
{
    public long Id { get; set; }

    public int ClientId { get; set; }

    public int ClientGroupId { get; set; }

    public DateTime PeriodStart { get; set; }

    public DateTime PeriodEnd { get; set; }

    public decimal CabinetPrice { get; set; }

    public int CabinetCount { get; set; }

    public decimal TotalSum { get; set; }

    public DateTime DateTimeUtc { get; set; }

    public virtual Client Client { get; set; } = null!;

    public virtual ClientGroup ClientGroup { get; set; } = null!;
}
