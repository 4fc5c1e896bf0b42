/*
 * Links an order to a transaction, with a creation time and an optional creator.
 */
using System;
#nullable disable
namespace telmeRex.MSSQL.Models;

public class OrderStaff_LineCookTransaction
{
    public int Id { get; set; }

    public int OrderStaffId { get; set; }

    public long TransactionId { get; set; }

    public DateTime CreatedUtc { get; set; }

    public int? CreatedBy { get; set; }

    public virtual User? CreatedByNavigation { get; set; }

    /// <summary>
    /// The null! initializer stores null at construction; it only silences warnings, so these
    /// references stay null until assigned or loaded.
    /// </summary>
    public virtual OrderStaff OrderStaff { get; set; } = null!;

    public virtual Transaction Transaction { get; set; } = null!;
}
