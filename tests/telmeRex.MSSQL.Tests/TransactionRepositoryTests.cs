/*
 * Tests TransactionRepository, plus the offline sum of CardsRepository, against a seeded TestDb.
 * The tests cover period sums and lists for one staff member, the exclusion of card fill types,
 * paging of transactions after a date, lookup of refund parents and cancellations, and offline
 * sums driven by card masks and staff history. xUnit builds a new instance for each test, so each
 * test gets its own database, and Dispose tears it down. Spend only adds a transaction, so each
 * arrangement ends with SaveChanges before the repository is queried.
 */
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Repositories;
using telmeRex.Shared.Enums;
using telmeRex.Utils;
using Xunit;

namespace telmeRex.MSSQL.Tests;

public class TransactionRepositoryTests : IDisposable
{
    private static readonly DateTime Day = new(2026, 3, 2);
    private readonly TestDb _db = new();
    private readonly TransactionRepository _repository;

    /// <summary>
    /// The other two repositories the helper builds are discarded.
    /// </summary>
    public TransactionRepositoryTests() => _repository = _db.Transactions(out _, out _);

    public void Dispose() => _db.Dispose();

    /// <summary>
    /// Sum is compensation plus accumulated plus surcharge, and purse is stored apart without being
    /// added. Spend(100, 20, 30, 30, …) therefore gives Sum 150 and PurseSum 30.
    /// </summary>
    private Transaction Spend(decimal compensation, decimal accumulated, decimal surcharge, decimal purse, DateTime dateTimeUtc)
    {
        var transaction = _db.NewTransaction(compensation + accumulated + surcharge, dateTimeUtc);
        transaction.CompensationSum = compensation;
        transaction.AccumulatedCompensationSum = accumulated;
        transaction.SurchargeSum = surcharge;
        transaction.PurseSum = purse;
        return transaction;
    }

    [Fact]
    public async Task Sums_SplitIntoTheirParts_WithinThePeriodBounds()
    {
        var staff = _db.Staff.Id;
        // Inside the day: 150 + 60 = 210 in total, with compensation 100 + 50 = 150, accumulated
        // 20, surcharge 30 + 10 = 40 and purse 30. The 1000 a day earlier and the 1000 one tick
        // past Day + 1 lie outside the period.
        Spend(100, 20, 30, 30, Day.AddHours(9));
        Spend(50, 0, 10, 0, Day.AddHours(13));
        Spend(1000, 0, 0, 0, Day.AddDays(-1));
        Spend(1000, 0, 0, 0, Day.AddDays(1).AddTicks(1));
        _db.Context.SaveChanges();
        var (from, to) = (Day, Day.AddDays(1));

        Assert.Equal(210, _repository.GetTransactionsSumsInPeriod(staff, from, to, out var compensation, out var accumulated, out var surcharge, out var purse));
        Assert.Equal((150m, 20m, 40m, 30m), (compensation, accumulated, surcharge, purse));
        Assert.Equal(210, _repository.GetTransactionSumInPeriod(staff, from, to));
        Assert.Equal(210, _repository.GetTransactionsSumInPeriod(staff, from, to));
        Assert.Equal(210, await _repository.GetTransactionsSumInPeriodAsync(staff, from, to));
        Assert.Equal(210, _repository.GetSpentTransactionsSum(staff, from, to));
        Assert.Equal(40, _repository.GetTransactionSurchargeSumInPeriod(staff, from, to));
        Assert.Equal(150, _repository.GetTransactionCompensatedSum(staff, from, to));
        Assert.Equal(150, await _repository.GetTransactionCompensatedSumAsync(staff, from, to));
        Assert.Equal(30, _repository.GetTransactionPurseSumInPeriod(staff, from, to));
        Assert.Equal(30, await _repository.GetTransactionPurseSumInPeriodAsync(staff, from, to));
        Assert.Equal(20, await _repository.GetTransactionAccumulatedSumInPeriodAsync(staff, from, to));
        // The period starts exactly at the earlier 1000, and 1000 + 210 = 1210, so the lower bound
        // is inclusive.
        Assert.Equal(1210, _repository.GetTransactionSumInPeriod(staff, Day.AddDays(-1), Day.AddHours(23)));

        var summary = await _repository.GetTransactionPeriodSummary(staff, from, to);
        Assert.Equal((210m, 30m, 150m), (summary.TotalSum, summary.TotalPurseSum, summary.TotalCompensationSum));
        // A period with no transactions yields a summary with TotalSum 0 rather than null.
        Assert.Equal(0, (await _repository.GetTransactionPeriodSummary(staff, Day.AddDays(5), Day.AddDays(6))).TotalSum);

        Assert.Equal(2, _repository.GetTransactionsInPeriod(staff, from, to).Count());
        Assert.Equal(2, (await _repository.SelectTransactionsByPeriodAsync(staff, from, to)).Length);
        Assert.Equal(2, _repository.GetTransactionsInPeriodFiltered(staff, from, to).Count());
        // With compensation switched off, only the 9:00 transaction, the one with a purse part,
        // comes back. With both flags false, nothing does.
        Assert.Equal(30, _repository.GetTransactionsInPeriodFiltered(staff, from, to, withCompensation: false).Single().PurseSum);
        Assert.Empty(_repository.GetTransactionsInPeriodFiltered(staff, from, to, false, false));
    }

    [Fact]
    public void GetTransactionsSumInPeriodNotDelivery_LeavesOutCardFills()
    {
        Spend(100, 0, 0, 0, Day.AddHours(9));
        // Four card fill types at 1000 each; if they were counted the total would be 4100 instead
        // of 100.
        foreach (var fill in new[] { ClientEvent.GetFillCard, ClientEvent.CancelFillCard, ClientEvent.GetFillCardB, ClientEvent.CancelFillCardB })
            Spend(1000, 0, 0, 0, Day.AddHours(10)).Type = (byte)fill;
        _db.Context.SaveChanges();

        Assert.Equal(100, _repository.GetTransactionsSumInPeriodNotDelivery(_db.Staff.Id, Day, Day.AddDays(1)));
    }

    [Fact]
    public async Task SelectTransactionsAfterAsync_LeavesOutCardFillsAndNegativeChildren_WithPaging()
    {
        // Expected in the count: the payment, the CancelFillCardB made by a user, and the positive
        // correction. Left out: the one before Day, the GetFillCard, the GetFillCardB tied to an
        // order, and the negative refund child.
        var payment = Spend(100, 0, 0, 0, Day.AddHours(1));
        Spend(100, 0, 0, 0, Day.AddHours(-1));
        Spend(500, 0, 0, 0, Day.AddHours(2)).Type = (byte)ClientEvent.GetFillCard;
        var fillByUser = Spend(300, 0, 0, 0, Day.AddHours(3));
        fillByUser.Type = (byte)ClientEvent.CancelFillCardB;
        fillByUser.CreatedByNavigation = _db.User;
        var fillOfOrder = Spend(300, 0, 0, 0, Day.AddHours(4));
        fillOfOrder.Type = (byte)ClientEvent.GetFillCardB;
        fillOfOrder.CreatedByNavigation = _db.User;
        // Links this fill to an order row; the status and type ids are just values the schema
        // needs.
        fillOfOrder.OrderStaffs.Add(new RegularOrderStaff
        {
            CateringPoint = _db.CateringPoint, Client = _db.Client, CreatedByNavigation = _db.User,
            Status = new DicOrderStaffStatus { Id = 0 }, Type = new DicOrderType { Id = 3 }
        });
        // The payment needs its generated Id before the children can point at it through
        // ParentTransactionId, hence this save in the middle.
        _db.Context.SaveChanges();
        var refund = Spend(-100, 0, 0, 0, Day.AddHours(5));
        refund.ParentTransactionId = payment.Id;
        var correction = Spend(20, 0, 0, 0, Day.AddHours(6));
        correction.ParentTransactionId = payment.Id;
        _db.Context.SaveChanges();

        // Pages are 1-based with size 2: page 1 holds the payment and the user's fill in time
        // order, and page 2 holds only the correction.
        Assert.Equal(3, await _repository.ReadTotalCountAsync(Day));
        Assert.Equal(new[] { payment.Id, fillByUser.Id }, (await _repository.SelectTransactionsAfterAsync(Day, 1, 2)).Select(t => t.Id));
        Assert.Equal(correction.Id, (await _repository.SelectTransactionsAfterAsync(Day, 2, 2)).Single().Id);
    }

    [Fact]
    public async Task RefundsAndCancellations()
    {
        var payment = Spend(150, 0, 0, 0, Day.AddHours(9));
        payment.DeviceId = "POS-1";
        payment.DeviceTransactionId = 42;
        _db.Context.SaveChanges();
        var cancellation = Spend(-150, 0, 0, 0, Day.AddHours(10));
        cancellation.ParentTransactionId = payment.Id;
        _db.Context.SaveChanges();

        // By the first argument: the payment's own Id matches even with another device. Device
        // transaction id 42 matches only with device POS-1 and an amount of -150, which is the
        // negated sum; -100 or POS-2 give null.
        Assert.Equal(payment.Id, _repository.GetParentRefundTransaction(payment.Id, -150, "POS-9").Id);
        Assert.Equal(payment.Id, _repository.GetParentRefundTransaction(42, -150, "POS-1").Id);
        Assert.Null(_repository.GetParentRefundTransaction(42, -100, "POS-1"));
        Assert.Null(_repository.GetParentRefundTransaction(42, -150, "POS-2"));

        // The cancellation is found through the payment's Id. A null id gives null, and so does a
        // transaction with no child. In the batch form, the unknown 999 is simply skipped.
        Assert.Equal(cancellation.Id, (await _repository.FindCancellationTransactionAsync(payment.Id)).Id);
        Assert.Null(await _repository.FindCancellationTransactionAsync(null));
        Assert.Null(await _repository.FindCancellationTransactionAsync(cancellation.Id));
        Assert.Equal(cancellation.Id, (await _repository.FindCancellationTransactionsAsync(new[] { payment.Id, 999L })).Single().Id);
    }

    [Fact]
    public void OfflineSum_WithoutMask_WithMask_WithFilledMask_AndWithAnInvalidMask()
    {
        var staff = _db.Staff;
        staff.MaxBalance = 500;
        // Limits set as 9*60 and 18*60; the two 50 spends at 10:00 and 11:00 UTC fall between
        // them.
        staff.TimeLimitFrom = 9 * 60;
        staff.TimeLimitTo = 18 * 60;
        var noon = new DateTime(2026, 3, 2, 12, 0, 0, DateTimeKind.Utc);
        var filled = Spend(50, 0, 0, 0, noon.AddHours(-2));
        Spend(50, 0, 0, 0, noon.AddHours(-1));
        _db.Context.SaveChanges();
        var cards = new CardsRepository(_db.Factory, _repository);

        // Without a card mask the offline sum is 0 in both repositories.
        Assert.Equal(0, _repository.GetOfflineTransactionSum(staff, noon));
        Assert.Equal(0, cards.GetOfflineTransactionSum(staff, noon, 500));

        var mask = new CardMask { Staff = staff, SumKop = 30000, FillDateTime = noon.AddDays(-1), DateTimeUtc = noon.AddHours(-3) };
        _db.Context.CardMask.Add(mask);
        _db.Context.SaveChanges();
        // A mask whose FillDateTime lies on the previous day still gives 0.
        Assert.Equal(0, _repository.GetOfflineTransactionSum(staff, noon));
        Assert.Equal(0, cards.GetOfflineTransactionSum(staff, noon, 500));

        // Moving the fill time to 09:00, before both spends, makes both count: 50 + 50 = 100.
        mask.FillDateTime = noon.AddHours(-3);
        _db.Context.SaveChanges();
        Assert.Equal(100, _repository.GetOfflineTransactionSum(staff, noon));
        Assert.Equal(100, cards.GetOfflineTransactionSum(staff, noon, 500));

        StaffHistory History(decimal maxBalance, DateTime changed) => new()
        {
            Staff = staff, Client = _db.Client, UpdatedBy = _db.User.Id, ChandedDateUtc = changed, MaxBalance = maxBalance,
            ChargeRuleId = (short)ChargeRule.Day, CompensationRuleId = (short)ChargeRule.Day
        };
        // History rows at 07:00, 08:00 and 10:00 change MaxBalance to 300, then 500, then 500, and
        // the sum stays 100.
        _db.Context.StaffHistory.AddRange(History(300, noon.AddHours(-5)), History(500, noon.AddHours(-4)), History(500, noon.AddHours(-2)));
        _db.Context.SaveChanges();
        Assert.Equal(100, _repository.GetOfflineTransactionSum(staff, noon));
        Assert.Equal(100, cards.GetOfflineTransactionSum(staff, noon, 500));

        mask.Transaction = filled;
        _db.Context.SaveChanges();
        // Detaching everything makes the reload below read the mask link and the staff from the
        // database rather than from tracked instances.
        _db.Context.ChangeTracker.Clear();
        staff = new StaffRepository(_db.Factory, null).GetStaff(staff.Id);
        Assert.Equal(150, cards.GetOfflineTransactionSum(staff, noon, 500));
        Assert.Equal(150, _repository.GetOfflineTransactionSum(staff, noon));

        // Marking the linked transaction as filled brings both sums to 0.
        _db.Context.Transaction.Find(filled.Id).IsFilled = true;
        _db.Context.SaveChanges();
        Assert.Equal(0, _repository.GetOfflineTransactionSum(staff, noon));
        Assert.Equal(0, cards.GetOfflineTransactionSum(staff, noon, 500));

        // With no transaction but an uncommitted one carrying ClientError, the two repositories
        // differ: TransactionRepository gives 0 and CardsRepository gives 100.
        var invalid = _db.Context.CardMask.Single();
        invalid.TransactionId = null;
        invalid.UncommitedTransaction = new UncommittedTransaction
            { CateringPointId = _db.CateringPoint.Id, Error = (int)ClientEvent.ClientError, DateTimeUtc = noon };
        _db.Context.SaveChanges();
        Assert.Equal(0, _repository.GetOfflineTransactionSum(staff, noon));
        Assert.Equal(100, cards.GetOfflineTransactionSum(staff, noon, 500));
        Assert.NotNull(cards.GetMasksAfterNewPeriodOrBalanceChange(staff, noon.Date));
    }
}
