/*
 * Holds immutable totals of Sum, PurseSum and CompensationSum, set once through an object
 * initializer; each defaults to zero.
 */
namespace telmeRex.MSSQL.Models;

public class TransactionPeriodSummary
{
    public decimal TotalSum { get; init; }
    public decimal TotalPurseSum { get; init; }
    public decimal TotalCompensationSum { get; init; }
}
