/*
 * Reads and writes staff cards and works out the amount returned as the offline transaction sum.
 * GetOfflineTransactionSum finds the charge period start, gets the sum already recorded from the
 * injected TransactionRepository, and picks the latest qualifying card mask through
 * GetMasksAfterNewPeriodOrBalanceChange, which uses GetLastBalanceChangeDate over StaffHistory.
 */
using System;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.Shared.Enums;
using telmeRex.Utils;
using Task = System.Threading.Tasks.Task;

namespace telmeRex.MSSQL.Repositories;

public  class CardsRepository : GenericRepository
{
    private readonly TransactionRepository _transactionRepository;

    public CardsRepository(DbFactory dbFactory,
        TransactionRepository transactionRepository)
        : base(dbFactory)
    {
        _transactionRepository = transactionRepository;
    }

    public Cards GetActiveCard(int staffId)
    {
        return Context.Cards
            .FirstOrDefault(c => c.StaffId == staffId && c.IsDeleted == false);
    }

    public async Task<Cards> GetCardAsync(long cardId, bool asNoTracking = true)
    {
        // With the default no-tracking query the card is detached, so pass false when the caller
        // will change and save it.
        IQueryable<Cards> cardsQuery = asNoTracking ? Context.Cards.AsNoTracking() : Context.Cards;

        return await cardsQuery
            .FirstOrDefaultAsync(c => c.Id == cardId);
    }

    public async Task<bool> HasActiveCard(int staffId)
    {
        return await Context.Cards
            .AnyAsync(c => c.StaffId == staffId && c.IsDeleted == false);
    }

    public async Task UpdateCardAsync(Cards card, User user, long cardNumber)
    {
        // A null card produces a new one whose Id is cardNumber; for an existing card cardNumber
        // is ignored.
        bool entityExists = card != null;

        if (!entityExists)
        {
            card = new Cards
            {
                Id = cardNumber
            };
        }

        // Both paths reassign the card to the user's staff record and reactivate it; user.Staff is
        // dereferenced here.
        card.StaffId = user.Staff.Id;
        card.UpdatedBy = user.Id;
        card.ActivationDateTime = DateTime.UtcNow;
        card.DateUpdatedUtc = DateTime.UtcNow;
        card.IsDeleted = false;
        card.OrganisationId = null;

        // Changes to an existing card are written only if Context tracks it, for example when
        // loaded with asNoTracking set to false.
        if (!entityExists)
        {
            Add(card);
        }

        await Context.SaveChangesAsync();
    }

    public CardMask GetMasksAfterNewPeriodOrBalanceChange(Staff staff, DateTime? periodStartUtc)
    {
        var lastBalanceChangeDate = periodStartUtc.HasValue
            ? GetLastBalanceChangeDate(staff, periodStartUtc.Value)
            : null;

        // ParentTransactionId of the staff member's newest transaction after the period start,
        // with ties broken by creation time; masks on that transaction are excluded below.
        var invalidMaskTransactionId = Context.Transaction.Where(t =>
            t.StaffId == staff.Id && t.DateTimeUtc > periodStartUtc).OrderByDescending(t => t.DateTimeUtc)
            .ThenByDescending(t => t.DateCreatedUtc).FirstOrDefault()?.ParentTransactionId;
        // A mask qualifies when filled after the last balance change, or after the period start if
        // there was none, is dated on or after the period start, has no uncommitted transaction in
        // error ReservedAndGiven or GivenCancel, and is not on the excluded transaction; the
        // newest wins.
        var mask = Context.CardMask.Include(cm => cm.Transaction).Where(cm => cm.StaffId == staff.Id &&
                                                ((lastBalanceChangeDate == null &&
                                                  (periodStartUtc == null || cm.FillDateTime > periodStartUtc)) ||
                                                 (lastBalanceChangeDate != null &&
                                                  cm.FillDateTime > lastBalanceChangeDate))
                                                &&
                                                (periodStartUtc == null || cm.DateTimeUtc >= periodStartUtc) &&
                                                (cm.UncommitedTransactionId == null ||
                                                 (cm.UncommitedTransaction.Error != TransactionError.ReservedAndGiven
                                                  && cm.UncommitedTransaction.Error != TransactionError.GivenCancel)) &&
                                                (invalidMaskTransactionId == null ||
                                                 cm.TransactionId !=
                                                 invalidMaskTransactionId))
            .OrderByDescending(cm => cm.DateTimeUtc);
        return mask.FirstOrDefault();
    }

    /// <summary>
    /// Considers StaffHistory rows after the period start whose limit-related fields differ from
    /// the staff member's current values. The second query looks for a change later than the latest
    /// one, and when it finds none, the latest change is returned, or null if there was none.
    /// </summary>
    private DateTime? GetLastBalanceChangeDate(Staff staff, DateTime periodStartUtc)
    {
        var prevBalanceChangeDate = Context.StaffHistory
            .Where(sh => sh.StaffId == staff.Id
                         && sh.ChandedDateUtc > periodStartUtc
                         &&
                         (!staff.IsFizik && sh.MaxBalance != staff.MaxBalance ||
                          staff.IsFizik && sh.FizikLimit != staff.FizikLimit
                          || staff.IsFizik != sh.IsFizik ||
                          sh.Compensation != staff.Compensation ||
                          sh.AccumulatedCompensationSum != staff.AccumulatedCompensationSum))
            .Select(sh => sh.ChandedDateUtc)
            .OrderByDescending(du => du)
            .FirstOrDefault();

        // No match yields DateTime.MinValue, which SQL Server datetime cannot hold, so
        // SqlDateTime.MinValue is compared instead.
        if (prevBalanceChangeDate == DateTime.MinValue)
            prevBalanceChangeDate = SqlDateTime.MinValue.Value;

        var balanceChangeDate = Context.StaffHistory
            .Where(sh => sh.StaffId == staff.Id
                         && sh.ChandedDateUtc > periodStartUtc
                         && sh.ChandedDateUtc > prevBalanceChangeDate
                         &&
                         (!staff.IsFizik && sh.MaxBalance != staff.MaxBalance || staff.IsFizik &&
                             sh.FizikLimit != staff.FizikLimit
                             || staff.IsFizik != sh.IsFizik ||
                             sh.Compensation != staff.Compensation ||
                             sh.AccumulatedCompensationSum != staff.AccumulatedCompensationSum))
            .Select(sh => sh.ChandedDateUtc)
            .OrderBy(du => du)
            .FirstOrDefault();

        if (balanceChangeDate == DateTime.MinValue)
        {
            // The sentinel maps back to null, meaning no balance change since the period start.
            return prevBalanceChangeDate == SqlDateTime.MinValue.Value ? null : prevBalanceChangeDate;
        }

        return balanceChangeDate;
    }

    public decimal GetOfflineTransactionSum(Staff staff, DateTime dateUtc, decimal currentLimit)
    {
        var offlineTransactionSum = decimal.Zero;

        // The charge rule derives the period start from dateUtc in local time.
        var periodStartUtc = staff.ChargeRuleEnum.GetPeriodStartUtc(dateUtc.ToLocalTime());
        var reservedSum = _transactionRepository.GetTransactionsSumInPeriod(staff.Id, periodStartUtc, dateUtc);
        var maskMissingLimit = GetMasksAfterNewPeriodOrBalanceChange(staff, periodStartUtc);

        if (maskMissingLimit != null)
        {
            // Example: currentLimit 1000 and reservedSum 300 give 700; SumKop 50000 gives 500,
            // minus a linked transaction Sum of 100 leaves 400, so 300 is returned. Otherwise
            // zero.
            var remainedLimit = currentLimit - reservedSum;

            var maskLimit = (decimal)maskMissingLimit.SumKop / 100;
            // A filled linked transaction makes the whole current limit the mask's figure.
            if (maskMissingLimit.TransactionId is not null &&
                maskMissingLimit.Transaction.IsFilled)
            {
                maskLimit = currentLimit;
            }

            var maskMinusTransactionSum =
                maskLimit - (maskMissingLimit.TransactionId.HasValue
                    ? maskMissingLimit.Transaction.Sum
                    : 0);

            if (remainedLimit > maskMinusTransactionSum)
                offlineTransactionSum = remainedLimit - maskMinusTransactionSum;
        }

        return offlineTransactionSum;
    }
}
