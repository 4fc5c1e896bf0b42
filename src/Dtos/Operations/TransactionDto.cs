/*
 * Money split of a transaction into compensation, purse and surcharge sums, keyed by a long id.
 */
namespace telmeRex.MSSQL.Dtos.Operations;

public class TransactionDto
{
    public long Id { get; set; }

    public decimal CompensationSum { get; set; }

    public decimal PurseSum { get; set; }

    public decimal SurchargeSum { get; set; }
}
