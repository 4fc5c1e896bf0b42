/*
 * Row with a string ID, money and date columns, names, email and two Guid columns; it declares no
 * navigation properties.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class Cards1
{
    public string ID { get; set; } = null!;

    public decimal? Balance { get; set; }

    public decimal Debt { get; set; }

    public DateTime? Date_Blocking { get; set; }

    public DateTime DateUpdated { get; set; }

    public string? FirstName { get; set; }

    public string? LastName { get; set; }

    public DateTime RowDateUpdated { get; set; }

    public Guid? guid_1c { get; set; }

    public Guid? CompanyId_1c { get; set; }

    public decimal? Compensation { get; set; }

    public bool? WeekendCompensation { get; set; }

    public string? Email { get; set; }
}
