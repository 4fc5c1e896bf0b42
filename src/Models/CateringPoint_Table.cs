/*
 * Represents a named table at a catering point; its Checkins collection starts as an empty
 * HashSet, so code can add to it without a null check.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_Table
{
    public int Id { get; set; }

    public int CateringPointId { get; set; }

    public string Name { get; set; }

    public virtual ICollection<Checkin> Checkins { get; set; } = new HashSet<Checkin>();

    public virtual CateringPoint CateringPoint { get; set; }
}
