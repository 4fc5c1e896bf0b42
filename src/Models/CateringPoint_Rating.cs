/*
 * Holds one rating of a catering point by a staff member: a short Value, a UTC timestamp, and an
 * optional TransactionId that has no reference here.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_Rating
{
    public long Id { get; set; }

    public short Value { get; set; }

    public int CateringPointId { get; set; }

    public int StaffId { get; set; }

    public DateTime DateTimeUtc { get; set; }

    public long? TransactionId { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }

    public virtual Staff Staff { get; set; }
}
