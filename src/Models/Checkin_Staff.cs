/*
 * Links a staff member to a check-in with a UTC timestamp and an IsDeleted flag, referencing both
 * sides.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class Checkin_Staff
{
    public int Id { get; set; }

    public int CheckinId { get; set; }

    public int StaffId { get; set; }

    public DateTime DateTimeUtc { get; set; }

    public bool IsDeleted { get; set; }

    public virtual Checkin Checkin { get; set; }

    public virtual Staff Staff { get; set; }
}
