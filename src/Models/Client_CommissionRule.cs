/*
 * Sets a commission percent for a client over a sum range starting at FromSum, with an optional
 * ToSum upper bound.
 */
namespace telmeRex.MSSQL.Models;

public partial class Client_CommissionRule
{
    public int Id { get; set; }

    public int ClientId { get; set; }

    public decimal FromSum { get; set; }

    public decimal? ToSum { get; set; }

    public decimal Percent { get; set; }

    public virtual Client Client { get; set; } = null!;
}
