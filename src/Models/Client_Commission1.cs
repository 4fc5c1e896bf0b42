/*
 * Like Client_Commission but tied to Client1, without an organisation link or a delete flag.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class Client_Commission1
{
    public int Id { get; set; }

    public int ClientId { get; set; }

    public DateTime StartDateUtс { get; set; }

    public int Type { get; set; }

    public decimal Commission { get; set; }

    public virtual Client1 Client { get; set; } = null!;
}
