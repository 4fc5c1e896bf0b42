/*
 * Holds a typed commission value for a client from a UTC start date, with an optional organisation
 * that is itself a Client, and an IsDeleted flag.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class Client_Commission
{
    public int Id { get; set; }

    public int ClientId { get; set; }

    public DateTime StartDateUtс { get; set; }

    public int Type { get; set; }

    public decimal Commission { get; set; }

    public int? OrganisationId { get; set; }

    public bool IsDeleted { get; set; }

    public virtual Client Client { get; set; } = null!;

    public virtual Client? Organisation { get; set; }
}
