/*
 * Checks AlfaRepository against a fresh TestDb per test that holds one client, staff member and
 * catering point, with the static AlfaSettings set from in-memory keys. The tests cover order
 * creation and correction, cart items with tax, refund summaries, paging of debt orders and card
 * deletion. Expected values are traced from the inputs, so they show how sums, dates and texts are
 * derived.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Repositories;
using telmeRex.Utils;
using Xunit;

namespace telmeRex.MSSQL.Tests;

public class AlfaRepositoryTests : IDisposable
{
    /// <summary>
    /// A fixed UTC moment used as the time of every payment; the expected dates are derived from
    /// it.
    /// </summary>
    private static readonly DateTime Day = new(2026, 3, 2, 9, 0, 0, DateTimeKind.Utc);
    private readonly TestDb _db = new();
    private readonly AlfaRepository _repository;

    public AlfaRepositoryTests()
    {
        // AlfaSettings is static, so every test re-initialises it with the same values before any
        // repository call reads them.
        AlfaSettings.Init(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["ServicesSettings:BankSettings:MinAlfaOrderAmountKop"] = "10000",
            ["ServicesSettings:BankSettings:UnconditionalOrderDays"] = "3",
            ["ServicesSettings:BankSettings:SecondsDebitProceed"] = "30"
        }).Build());
        _db.Transactions(out _repository, out _);
        _db.Staff.Email = "ivan@example.com";
        _db.Staff.Phone = "8 900 123-45-67";
        // Longer than 65 characters, so the cart item name shows the truncation.
        _db.Client.LegalEntity = "Общество с ограниченной ответственностью «Очень длинное название столовой номер один»";
        _db.Client.INN = "7700000000";
        _db.CateringPoint.Phones = "+7 495 000-00-00;+7 495 111-11-11";
        _db.AlfaRequestType();
        _db.Context.SaveChanges();
    }

    public void Dispose() => _db.Dispose();

    /// <summary>
    /// Creates a payment at Day whose purse part equals its sum, and saves it so it has an Id
    /// before an order refers to it.
    /// </summary>
    private Transaction Payment(decimal purseSum)
    {
        var transaction = _db.NewTransaction(purseSum, Day);
        transaction.PurseSum = purseSum;
        _db.Context.SaveChanges();
        return transaction;
    }

    [Fact]
    public void AlfaSettings_ReadFromConfiguration()
    {
        Assert.Equal((10000L, (short)3, 30), (AlfaSettings.MinAlfaOrderAmountKop, AlfaSettings.UnconditionalOrderDays, AlfaSettings.SecondsDebitProceed));
    }

    [Fact]
    public async Task AddAlfaOrder_NewOrderWithBundleAndCartItem()
    {
        var transaction = Payment(50);

        var order = _repository.AddAlfaOrder(transaction);
        _db.Context.SaveChanges();

        // A purse payment of 50 becomes an order of 5000, so amounts are kept in hundredths of the
        // payment unit.
        Assert.Equal((5000L, (short?)AlfaProceedType.ByCumulativeAfterCreation, (int?)_db.Staff.Id), (order.Amount, order.ProceedTypeId, order.StaffId));
        // A new order starts UnconditionalOrderDays (3) after the payment, in local time.
        Assert.Equal(Day.AddDays(3).ToLocalTime(), order.StartDateTime);
        Assert.Equal((int)AlfaHistoryTypes.Creation, _db.Context.AlfaOrderHistory.Single().HistoryTypeId);
        var bundle = order.AlfaOrder_Bundle.AlfaBundle;
        // The phone was entered as an 11-digit number starting with 8, with separators; it is
        // expected back as digits only with a leading 7, as StringToPhone produces.
        Assert.Equal(("ivan@example.com", "79001234567"), (bundle.CustomerEmail, bundle.CustomerPhone));
        var item = bundle.AlfaBundle_CartItem.Single().AlfaCartItem;
        // Item names carry only the first 65 characters of the legal entity.
        Assert.Equal($"Услуги питания в {_db.Client.LegalEntity[..65]}, ИНН 7700000000", item.Name);
        Assert.Equal((5000L, 5000L, 1, 0L), (item.Amount, item.Price, item.Quantity, item.TaxSum));
        // ItemAttributes holds AlfaAttributes as JSON, and RestaurantPhone is the first of the
        // semicolon-separated phones.
        var attributes = System.Text.Json.JsonSerializer.Deserialize<AlfaAttributes>(item.ItemAttributes);
        Assert.Equal(("7700000000", "+7 495 000-00-00"), (attributes.INN, attributes.RestaurantPhone));

        Assert.Equal(order.Id, (await _repository.FindAsync(null, AlfaProceedType.ByCumulativeAfterCreation)).Id);
        Assert.Null(await _repository.FindAsync(null, AlfaProceedType.Returned));
        // Clearing the tracked entities makes GetAlfaOrderByTransactionId load the bundle and cart
        // item graph itself, instead of finding them already attached.
        _db.Context.ChangeTracker.Clear();
        var found = _repository.GetAlfaOrderByTransactionId(transaction.Id);
        Assert.Equal((order.Id, transaction.Id), (found.Id, found.AlfaOrder_Bundle.AlfaBundle.AlfaBundle_CartItem.Single().AlfaCartItem.TransactionId));
        Assert.Null(_repository.GetAlfaOrderByTransactionId(transaction.Id + 1));
        Assert.Equal(order.Id, (await _repository.GetLastBindingOrderAsync(_db.Staff.Id)).Id);
    }

    [Fact]
    public void AddAlfaOrder_AddsToTheOpenOrder_WithCorrectionAndVat()
    {
        _db.Client.WithVAT = true;
        _db.Client.TaxValue = 20;
        _db.Context.DicTaxType.Add(new DicTaxType { Name = "НДС 20%", Value = 20, AlfaTaxTypeId = 6 });
        var order = _repository.AddAlfaOrder(Payment(50));
        _db.Context.SaveChanges();

        var again = _repository.AddAlfaOrder(Payment(60));
        _db.Context.SaveChanges();

        // A second payment while the order is open is added to the same instance: 5000 + 6000 =
        // 11000, a Correction history row follows the Creation row, and the start time becomes Day
        // in local time.
        Assert.Same(order, again);
        Assert.Equal(11000, order.Amount);
        Assert.Equal(Day.ToLocalTime(), order.StartDateTime);
        Assert.Equal(new[] { (int)AlfaHistoryTypes.Creation, (int)AlfaHistoryTypes.Correction },
            _db.Context.AlfaOrderHistory.OrderBy(h => h.Id).Select(h => h.HistoryTypeId));
        var items = order.AlfaOrder_Bundle.AlfaBundle.AlfaBundle_CartItem.Select(i => i.AlfaCartItem).OrderBy(i => i.Amount).ToArray();
        // Tax is taken out of the gross amount at 20%: 5000 × 20 / 120 = 833.33 is expected as
        // 833, and 6000 × 20 / 120 = 1000, both with tax code 6.
        Assert.Equal(new[] { (5000L, 833L, (short)6), (6000L, 1000L, (short)6) }, items.Select(i => (i.Amount, i.TaxSum, i.TaxType)));
    }

    [Fact]
    public void AddAlfaOrder_RequiresTheStaffMembersEmailForANewOrder()
    {
        _db.Staff.Email = null;
        var transaction = Payment(50);

        // Without the staff member's email, creating a new order throws NullReferenceException.
        Assert.Throws<NullReferenceException>(() => _repository.AddAlfaOrder(transaction));
    }

    [Fact]
    public void AddAndBundles_ByHand()
    {
        // An order added by hand has no proceed type, records its amount of 700 in history, and
        // gets its bundle through an AlfaOrder_Bundle row.
        var order = _repository.Add(AlfaRequestTypes.Order, 700, _db.User.Id, _db.Staff.Id, "вручную");
        var bundle = _repository.AddAlfaBundle(order);
        order.Staff = _db.Staff;
        var item = _repository.AddAlfaCartItem(bundle, Payment(7));
        _db.Context.SaveChanges();

        Assert.Null(order.ProceedTypeId);
        Assert.Equal(700, _db.Context.AlfaOrderHistory.Single(h => h.AlfaOrderId == order.Id).Amount);
        Assert.Equal(bundle.Id, _db.Context.AlfaOrder_Bundle.Single(b => b.AlfaOrderId == order.Id).AlfaBundleId);
        // The cart item takes the payment of 7 as 700 and a fixed name.
        Assert.Equal((700L, "some"), (item.Amount, item.Name));
    }

    [Fact]
    public void GetRefundDetails_SuccessfulRefundPerTransaction()
    {
        var paid = Payment(50);
        var refused = Payment(60);
        var order = _repository.AddAlfaOrder(paid);
        _repository.AddAlfaOrder(refused);
        _db.Context.SaveChanges();
        var items = _db.Context.AlfaCartItem.ToDictionary(i => i.TransactionId);
        // Adds a refund attempt that covers the cart item of one transaction, with its proceeded
        // flag, error code and activity time.
        void Refund(Transaction transaction, bool proceeded, int error, DateTime? at)
        {
            var refund = new AlfaRefundOrder { AlfaOrder = order, IsProceeded = proceeded, ErrorCode = error, LastActivityDateUtc = at };
            refund.AlfaRefundOrder_CartItem.Add(new AlfaRefundOrder_CartItem { AlfaCartItem = items[transaction.Id] });
            _db.Context.AlfaRefundOrder.Add(refund);
        }
        Refund(paid, true, 0, Day);
        Refund(refused, true, 5, Day);
        Refund(refused, false, 0, null);
        _db.Context.SaveChanges();

        // Id 999 has no cart item and is absent from the result. paid has one proceeded refund
        // with error 0, so it gets (true, Day); refused has one with error 5 and one not
        // proceeded, so it gets (false, null).
        var details = _repository.GetRefundDetails(new[] { paid.Id, refused.Id, 999L });

        Assert.Equal(Tuple.Create(true, (DateTime?)Day), details[paid.Id]);
        Assert.Equal(Tuple.Create(false, (DateTime?)null), details[refused.Id]);
        Assert.Equal(2, details.Count);
    }

    [Fact]
    public async Task SelectDebtReturnAfterAsync_OnlyHeldPaidCumulativeSumOrders()
    {
        // Builds an order that meets every filter, then lets one change break a single condition.
        AlfaOrders Order(Action<AlfaOrders> change)
        {
            var order = new AlfaOrders
            {
                Staff = _db.Staff, RequestType = _db.AlfaRequestType(), IsPaid = true, IsSumOrder = true, StatusId = (short)AlfaTransactionStatus.Held,
                ProceedTypeId = (short)AlfaProceedType.ByCumulativeAfterCreation, LastActivityDateUtc = Day.AddHours(1)
            };
            change(order);
            _db.Context.AlfaOrders.Add(order);
            return order;
        }
        var first = Order(o => o.LastActivityDateUtc = Day.AddHours(2));
        var second = Order(o => { });
        // The excluded orders have activity before Day, are unpaid, are not sum orders, are not
        // held, are downgraded, or have no staff.
        Order(o => o.LastActivityDateUtc = Day.AddHours(-1));
        Order(o => o.IsPaid = false);
        Order(o => o.IsSumOrder = false);
        Order(o => o.StatusId = (short)AlfaTransactionStatus.RegisteredButNotConfirmed);
        Order(o => o.ProceedTypeId = (short)AlfaProceedType.Downgrade);
        Order(o => o.Staff = null);
        _db.Context.SaveChanges();

        // Only first and second pass every filter.
        Assert.Equal(2, await _repository.ReadTotalCountAsync(Day));
        // Pages come ordered by last activity, earliest first: page 1 of size 1 is second (Day +
        // 1h), and page 2 is first (Day + 2h).
        Assert.Equal(second.Id, (await _repository.SelectDebtReturnAfterAsync(Day, 1, 1)).Single().Id);
        Assert.Equal(first.Id, (await _repository.SelectDebtReturnAfterAsync(Day, 2, 1)).Single().Id);
    }

    [Fact]
    public void DeleteOldCardsAndUnbindOrders()
    {
        var first = _db.NewBindingCard(_db.Staff);
        first.BindingId = "b-1";
        var second = _db.NewBindingCard(_db.Staff);
        second.BindingId = "b-2";
        var others = _db.NewBindingCard(_db.NewStaff("Пётр"));
        _db.Context.SaveChanges();

        // Marks every binding card of this staff member as deleted, with a deletion time; the
        // other staff member's card stays untouched.
        _repository.DeleteOldCards(_db.Staff.Id);
        var before = DateTime.UtcNow;
        // Creates one unbind order per card, carrying its BindingId and stamped with the current
        // UTC time, which must fall between before and after.
        _repository.AddAlfaUnbindOrders(new[] { first, second }, _db.User.Id);
        _db.Context.SaveChanges();
        var after = DateTime.UtcNow;

        Assert.True(first.IsDeleted && second.IsDeleted && first.DateDeletedUtc != null);
        Assert.False(others.IsDeleted);
        Assert.Equal(new[] { "b-1", "b-2" }, _db.Context.AlfaUnbindOrder.OrderBy(u => u.Id).Select(u => u.BindingId));
        Assert.All(_db.Context.AlfaUnbindOrder.AsNoTracking(), u => Assert.InRange(u.CreatedUtc, before, after));

        // The overload that takes cards deletes exactly the cards given.
        _repository.DeleteOldCards(new[] { others });
        Assert.True(others.IsDeleted);
    }
}
