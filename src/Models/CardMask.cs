/*
 * Holds balance, rule and date values with optional links to a Transaction, an
 * UncommittedTransaction, a Refill and a Staff; its long Id key sits among the other columns.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class CardMask
{
    public long? TransactionId { get; set; }

    public int SumKop { get; set; }

    public DateTime FillDateTime { get; set; }

    public short ChargeRuleId { get; set; }

    public int MaxBalanceKop { get; set; }

    public int FizikBalance { get; set; }

    public int? RefillId { get; set; }

    public int CompensationBalance { get; set; }

    public DateTime? CompensationFillDate { get; set; }

    public short CompensationRuleId { get; set; }

    public int? MaxCompensation { get; set; }

    public long Id { get; set; }

    public int? StaffId { get; set; }

    public DateTime DateTimeUtc { get; set; }

    /// <summary>
    /// The single-m spelling matches the UncommitedTransaction navigation; EF Core by convention
    /// pairs a key with the navigation named the same minus Id, so renaming only one side breaks
    /// that pairing.
    /// </summary>
    public long? UncommitedTransactionId { get; set; }

    public bool IsCompensationAccumulated { get; set; }

    public DateTime? LastTransactionDateUtc { get; set; }

    public virtual Refill? Refill { get; set; }

    public virtual Staff? Staff { get; set; }

    public virtual Transaction? Transaction { get; set; }

    public virtual UncommittedTransaction? UncommitedTransaction { get; set; }
}
