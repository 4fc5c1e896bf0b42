/*
 * Represents a check-in at one table at a UTC time. It collects the staff and transaction links
 * for that check-in, and both collections start as empty HashSets, so they are not null unless
 * replaced.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models;

public partial class Checkin
{
    public int Id { get; set; }

    public int TableId { get; set; }

    public DateTime DateTimeUtc { get; set; }

    public virtual CateringPoint_Table Table { get; set; }

    public virtual ICollection<Checkin_Staff> Checkin_Staff { get; set; } = new HashSet<Checkin_Staff>();

    public virtual ICollection<Checkin_Transaction> Checkin_Transaction { get; set; } = new HashSet<Checkin_Transaction>();
}
