/*
 * Records a decimal Sum against a check-in at a UTC creation time; TransactionId is optional, so
 * the Transaction reference may be null.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class Checkin_Transaction
{
    public int Id { get; set; }

    public int CheckinId { get; set; }

    public decimal Sum { get; set; }

    public DateTime CreatedUtc { get; set; }

    public long? TransactionId { get; set; }

    public virtual Checkin Checkin { get; set; }

    public virtual Transaction Transaction { get; set; }
}
