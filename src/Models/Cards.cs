/*
 * Card row with an optional Staff, an optional organisation (a Client), and the User who last
 * updated it, plus collections of its history rows, payment orders, refills, scorings, sync states
 * and transactions.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models;

public partial class Cards
{
    public long Id { get; set; }

    public bool IsDeleted { get; set; }

    public int? StaffId { get; set; }

    public DateTime DateUpdatedUtc { get; set; }

    public DateTime? DateFilledUtc { get; set; }

    public int? OrganisationId { get; set; }

    public DateTime? ActivationDateTime { get; set; }

    public int UpdatedBy { get; set; }

    /// <summary>
    /// Typed Client but named Organisation, so the conventional key is OrganisationId, not
    /// ClientId.
    /// </summary>
    public virtual Client? Organisation { get; set; }

    public virtual Staff? Staff { get; set; }

    public virtual User UpdatedByNavigation { get; set; } = null!;

    /// <summary>
    /// Each collection starts as an empty HashSet, so a new card can take related rows without null
    /// checks.
    /// </summary>
    public virtual ICollection<CardsHistory> CardsHistories { get; set; } = new HashSet<CardsHistory>();

    public virtual ICollection<PaymentOrder> PaymentOrders { get; set; } = new HashSet<PaymentOrder>();

    public virtual ICollection<Refill> Refills { get; set; } = new HashSet<Refill>();

    public virtual ICollection<Scoring> Scorings { get; set; } = new HashSet<Scoring>();

    public virtual ICollection<SyncState> SyncStates { get; set; } = new HashSet<SyncState>();

    public virtual ICollection<Transaction> Transactions { get; set; } = new HashSet<Transaction>();

    public virtual ICollection<TransactionBase> TransactionsBase { get; set; } = new HashSet<TransactionBase>();
}
