/*
 * Smaller row with a subset of the CateringPoint columns, linked to Client1 rather than Client and
 * holding Device1 and Transactions collections; CityId has no navigation here.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models;

public partial class CateringPoint1
{
    public int Id { get; set; }

    public int CityId { get; set; }

    public int ClientId { get; set; }

    public string Address { get; set; } = null!;

    public short Status { get; set; }

    public string? Description { get; set; }

    public string? WebSite { get; set; }

    public string Name { get; set; } = null!;

    public virtual Client1 Client { get; set; } = null!;

    public virtual DicCateringPointStatus StatusNavigation { get; set; } = null!;

    public virtual ICollection<Device1> Device1 { get; set; } = new HashSet<Device1>();

    public virtual ICollection<Transactions> Transactions { get; set; } = new HashSet<Transactions>();
}
