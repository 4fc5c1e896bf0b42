/*
 * Tests the order repositories against a TestDb database. The constructor fills the order-type and
 * status dictionaries that order rows reference. Each test then builds orders with the Order<T>
 * helper, saves them through the shared context and queries them through OrderStaffRepository or
 * JoinOrderStaffRepository. xUnit creates a new instance per test, so every test starts from its
 * own database, which Dispose releases.
 */
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Repositories;
using telmeRex.Utils;
using Xunit;

namespace telmeRex.MSSQL.Tests;

public class OrderTests : IDisposable
{
    /// <summary>
    /// Noon on a fixed day; the IsLateToOrder test treats its date as a Wednesday.
    /// </summary>
    private static readonly DateTime Day = new(2026, 3, 4, 12, 0, 0);
    private readonly TestDb _db = new();
    private readonly OrderStaffRepository _orders;

    public OrderTests()
    {
        _orders = new OrderStaffRepository(_db.Factory);
        // Distinct keeps each underlying value once, because the context would reject a second
        // dictionary row with the same Id.
        foreach (var type in Enum.GetValues<OrderDeliveryType>().Distinct())
            _db.Context.DicOrderType.Add(new DicOrderType { Id = (byte)type, Type = type.ToString() });
        // Besides the enum values, raw ids 5, 11 and 12 are seeded because tests assign them
        // directly: 11 as a status the queries skip, 12 in a status history row.
        foreach (var status in Enum.GetValues<OrderStatus>().Select(s => (byte)s).Concat(new byte[] { 5, 11, 12 }))
            _db.Context.DicOrderStaffStatus.Add(new DicOrderStaffStatus { Id = status });
        _db.Context.SaveChanges();
    }

    public void Dispose() => _db.Dispose();

    /// <summary>
    /// Adds an order of subtype T tied to the seeded staff, client, point and user, created one day
    /// before its order time. The order is only tracked, so callers can change it before they call
    /// SaveChanges.
    /// </summary>
    private T Order<T>(DateTime orderTimeUtc, byte status = (byte)OrderStatus.Confirmed) where T : OrderStaff, new()
    {
        var order = new T
        {
            Staff = _db.Staff, Client = _db.Client, CateringPoint = _db.CateringPoint, CreatedByNavigation = _db.User,
            OrderTimeUtc = orderTimeUtc, CreatedUtc = orderTimeUtc.AddDays(-1), UpdatedUtc = orderTimeUtc, StatusId = status
        };
        _db.Context.OrderStaff.Add(order);
        return order;
    }

    /// <summary>
    /// A dish needs a category, and the category belongs to the seeded point.
    /// </summary>
    private MenuClientDishes Dish() => new() { DishCategory = new DicDishesCategory { CateringPoint = _db.CateringPoint } };

    [Fact]
    public async Task Lookups_EachSubtypeReadBackAsItsOwnType()
    {
        // Order times one hour apart give the listing below a fixed sequence.
        var regular = Order<RegularOrderStaff>(Day);
        var join = Order<JoinDeliveryOrderStaff>(Day.AddHours(1));
        var takeAway = Order<TakeAwayOrderStaff>(Day.AddHours(2));
        var vending = Order<VendingOrderStaff>(Day.AddHours(3));
        var group = Guid.NewGuid();
        // Regular and join share the group, and regular and take-away share the closed-order id,
        // so each grouped lookup must return its own pair.
        regular.GroupId = join.GroupId = group;
        regular.ClosedOrderId = takeAway.ClosedOrderId = group;
        _db.NewBindingCard(_db.Staff);
        _db.Context.SaveChanges();
        // Clearing the tracker makes the reads below build the subtypes from the database instead
        // of returning these instances.
        _db.Context.ChangeTracker.Clear();

        Assert.Equal(new[] { OrderDeliveryType.Ration, OrderDeliveryType.JoinDelivery, OrderDeliveryType.TakeAway, OrderDeliveryType.Vending },
            _orders.OrderStaff.OrderBy(o => o.OrderTimeUtc).AsEnumerable().Select(o => o.OrderType));
        Assert.Equal(OrderDeliveryType.Delivery, _orders.GetOrderById(regular.Id).OrderType);
        Assert.IsType<JoinDeliveryOrderStaff>(await _orders.GetOrderByIdAsync(join.Id));
        Assert.Equal(join.Id, _orders.JoinDeliveryOrderStaff.Single().Id);
        Assert.Equal(takeAway.Id, _orders.TakeAwayOrderStaff.Single().Id);
        Assert.Equal(regular.Id, _orders.RegularOrderStaff.Single().Id);
        Assert.Equal(vending.Id, _orders.GetOrderById<VendingOrderStaff>(vending.Id).Id);
        Assert.Null(_orders.GetOrderById<TakeAwayOrderStaff>(vending.Id));
        Assert.Single(_orders.GetOrderByIdIncludeStaffAndBindingCards(regular.Id).Staff.BindingCards);
        Assert.Equal(new[] { regular.Id, join.Id }.Order(), _orders.GetOrdersByGroupId(group).Select(o => o.Id).Order());
        Assert.Equal(new[] { regular.Id, takeAway.Id }.Order(), _orders.GetOrdersByClosedOrderId(group).Select(o => o.Id).Order());
        Assert.NotNull(_orders.GetOrderByClosedOrderId(group));
        // The two most recent orders of this staff member at the point, newest first: vending at
        // +3h, then take-away at +2h.
        Assert.Equal(new[] { vending.Id, takeAway.Id }, _orders.GetLastOrders(_db.Staff.Id, _db.CateringPoint.Id, 2).Select(o => o.Id));

        var tracked = _orders.GetOrderById(regular.Id);
        tracked.Phone = "changed";
        // The Phone edit is never saved, so seeing it shows that GetEntryOrderStaff works on the
        // tracked entity.
        Assert.IsType<RegularOrderStaff>(_orders.GetEntryOrderStaff(tracked));
        Assert.Equal("changed", _orders.GetEntryOrderStaff(tracked).Phone);
    }

    [Fact]
    public void ClosedOrdersAndClearOrderStaffMenu()
    {
        var order = Order<RegularOrderStaff>(Day);
        order.OrderStaffMenus.Add(new OrderStaffMenu { Dish = Dish(), CreatedByNavigation = _db.User, DishCount = 2, DishPrice = 100 });
        Order<RegularOrderStaff>(Day).SendToRestaurantImmediately = true;
        Order<RegularOrderStaff>(Day.AddDays(-1));
        _db.Context.SaveChanges();

        // Of the three orders only the first qualifies: the second is sent to the restaurant
        // immediately and the third falls on the previous day.
        Assert.Equal(order.Id, _orders.GetClosedOrdersByStaffIdAndDate(_db.Staff.Id, Day.Date, _db.CateringPoint.Id).Single().Id);

        _orders.ClearOrderStaffMenu(order.Id);
        // Saved before the check, so the emptiness is read from the database.
        _db.Context.SaveChanges();
        Assert.Empty(_db.Context.OrderStaffMenu);
    }

    [Fact]
    public void IsCanceled_OrderForNow_JoinDelivery_AndDeliveryThroughIsLateToOrder()
    {
        // A take-away order created at Day may be canceled once more than five minutes pass
        // without a commit: +5 min is not canceled, +6 is, and setting CommittedUtc lifts the
        // cancellation.
        var now = Order<TakeAwayOrderStaff>(Day);
        now.CreatedUtc = Day;
        Assert.False(_orders.IsCanceled(now, Day.AddMinutes(5)));
        Assert.True(_orders.IsCanceled(now, Day.AddMinutes(6)));
        now.CommittedUtc = Day;
        Assert.False(_orders.IsCanceled(now, Day.AddMinutes(6)));

        var join = Order<JoinDeliveryOrderStaff>(Day);
        // For join delivery the point allows 30 minutes, and the asserts put the cutoff between 35
        // and 36 minutes after the order; a region with its own 60 minutes takes precedence.
        _db.CateringPoint.JoinDeliveryOrderCommitMinutes = 30;
        Assert.False(_orders.IsCanceled(join, Day.AddMinutes(35)));
        Assert.True(_orders.IsCanceled(join, Day.AddMinutes(36)));
        join.GeoRegion = new GeoRegion { CateringPoint = _db.CateringPoint, OrderCommitMinutes = 60 };
        Assert.False(_orders.IsCanceled(join, Day.AddMinutes(36)));

        var delivery = Order<RegularOrderStaff>(Day);
        // A delivery order with a 15:00 commit time, on one of the client's delivery days, is
        // still open at 14:00 the day before and canceled from 15:00.
        _db.CateringPoint.DeliveryOrderCommitTime = TimeSpan.FromHours(15);
        _db.Client.Client_DeliveryPoint.Add(new Client_DeliveryPoint { CateringPoint = _db.CateringPoint, DayOfWeek = (int)Day.DayOfWeek });
        _db.Context.SaveChanges();
        Assert.False(_orders.IsCanceled(delivery, Day.Date.AddDays(-1).AddHours(14)));
        Assert.True(_orders.IsCanceled(delivery, Day.Date.AddDays(-1).AddHours(15)));
        // The next day is not one of the client's delivery days, and the answer is late even five
        // days ahead.
        Assert.True(_orders.IsLateToOrder(_db.Client, _db.CateringPoint, Day.Date.AddDays(1), Day.AddDays(-5)));
    }

    [Fact]
    public void IsLateToOrder_CommitDaysMovedBackOverNoCommitDaysAndDaysOff()
    {
        var point = _db.CateringPoint;
        var wednesday = Day.Date;
        // The client receives orders only on Wednesday, and its special settings ask for two
        // commit days at 10:00. Monday is a no-commit day, and the Sunday before is in the day-off
        // calendar.
        _db.Client.Client_DeliveryPoint.Add(new Client_DeliveryPoint { CateringPoint = point, DayOfWeek = (int)DayOfWeek.Wednesday });
        point.CateringPoint_SpecialClientSettings.Add(new CateringPoint_SpecialClientSettings { Client = _db.Client, CommitDays = 2, CommitTime = TimeSpan.FromHours(10) });
        point.CateringPoint_NoCommitDay.Add(new CateringPoint_NoCommitDay { DayOff = (short)DayOfWeek.Monday });
        _db.Context.DayOffCalendar.Add(new DayOffCalendar { Date = wednesday.AddDays(-3) });
        _db.Context.SaveChanges();

        // The asserts place the deadline at Sunday 10:00: Monday, a no-commit day, is passed over,
        // and Sunday still counts while the point works on days off.
        Assert.False(_orders.IsLateToOrder(_db.Client, point, wednesday, wednesday.AddDays(-3).AddHours(9)));
        Assert.True(_orders.IsLateToOrder(_db.Client, point, wednesday, wednesday.AddDays(-3).AddHours(10)));

        // Once the point does not work on days off, Sunday is passed over too: Sunday 9:00 is late
        // and Saturday 9:00 is still in time.
        point.NotWorkingOnDayOff = true;
        Assert.True(_orders.IsLateToOrder(_db.Client, point, wednesday, wednesday.AddDays(-3).AddHours(9)));
        Assert.False(_orders.IsLateToOrder(_db.Client, point, wednesday, wednesday.AddDays(-4).AddHours(9)));
        // Thursday is not a delivery day for this client, so even ten days ahead counts as late.
        Assert.True(_orders.IsLateToOrder(_db.Client, point, wednesday.AddDays(1), wednesday.AddDays(-10)));
    }

    [Fact]
    public void CommittedOrders_DeliveryShiftedToTransactionTimeAndNotCountedTwice()
    {
        var from = Day.Date;
        Order<RegularOrderStaff>(from.AddHours(1)).CommittedUtc = from;
        Order<TakeAwayOrderStaff>(from.AddHours(2)).CommittedUtc = from;
        Order<TakeAwayOrderStaff>(from.AddHours(3));
        var paid = Order<TakeAwayOrderStaff>(from.AddHours(4));
        paid.CommittedUtc = from;
        paid.Transaction = _db.NewTransaction(10, from);
        _db.CateringPoint.DeliveryOrderTransactionTime = TimeSpan.FromHours(13);
        _db.Context.SaveChanges();

        // Only the first two orders are committed without a transaction; the uncommitted order and
        // the paid one drop out.
        Assert.Equal(2, _orders.GetCommittedOrderByStaffIdAndDate(_db.Staff.Id, from).Count());
        var committed = _orders.GetCommittedOrderByStaffIdAndDate(_db.Staff.Id, from, from.AddDays(1)).ToArray();
        Assert.Equal(2, committed.Length);
        // With a 13:00 transaction time set on the point, the regular order's OrderTimeUtc comes
        // back as 14:00 of that day. `from` has an unspecified kind, so ToUniversalTime treats it
        // as local time and the expected value depends on the machine's time zone.
        Assert.Equal(from.AddHours(14).ToUniversalTime(), committed.OfType<RegularOrderStaff>().Single().OrderTimeUtc);
        // A second query must return the same time, so the shift is not applied twice.
        committed = _orders.GetCommittedOrderByStaffIdAndDate(_db.Staff.Id, from, from.AddDays(1)).ToArray();
        Assert.Equal(from.AddHours(14).ToUniversalTime(), committed.OfType<RegularOrderStaff>().Single().OrderTimeUtc);
    }

    [Fact]
    public void OrdersInPeriod_ParentAndChildRules()
    {
        var single = Order<RegularOrderStaff>(Day);
        var parentWithOpenChild = Order<RegularOrderStaff>(Day);
        var openChild = Order<RegularOrderStaff>(Day);
        openChild.ParentOrder = parentWithOpenChild;
        var parentWithCommittedChild = Order<RegularOrderStaff>(Day);
        var committedChild = Order<RegularOrderStaff>(Day);
        committedChild.ParentOrder = parentWithCommittedChild;
        committedChild.CommittedUtc = Day;
        committedChild.CreatedAfterCommit = true;
        Order<RegularOrderStaff>(Day).IsDeleted = true;
        Order<RegularOrderStaff>(Day.AddDays(2));
        _db.Context.SaveChanges();

        // Expected rows: the lone order, a parent whose child is still open, and a child that was
        // committed and created after commit, which stands in place of its parent. The deleted
        // order and the order two days later are left out.
        var ids = _orders.GetOrdersInPeriod(_db.Staff.Id, Day.Date, Day.Date.AddDays(1)).Select(o => o.Id).Order();
        Assert.Equal(new[] { single.Id, parentWithOpenChild.Id, committedChild.Id }.Order(), ids);
        // The overload that takes an order finds the same three rows.
        Assert.Equal(3, _orders.GetOrdersInPeriod(single).Count);
    }

    [Fact]
    public void OrdersInPeriod_WithCompensationOrLimit_OnlySuccessfulStatuses()
    {
        // Each paid order is committed with a transaction whose total is the compensation plus the
        // purse sum.
        OrderStaff Paid(byte status, decimal compensation, decimal purse)
        {
            var order = Order<TakeAwayOrderStaff>(Day, status);
            order.CommittedUtc = Day;
            order.Transaction = _db.NewTransaction(compensation + purse, Day);
            order.Transaction.CompensationSum = compensation;
            order.Transaction.PurseSum = purse;
            return order;
        }
        var compensated = Paid((byte)OrderStatus.Compensated, 100, 0);
        var withLimit = Paid((byte)OrderStatus.Transaction, 0, 50);
        Paid(11, 100, 50);
        _db.Context.SaveChanges();

        // The fourth argument selects compensated orders, the fifth purse-paid ones, and both
        // together give two. The order with status 11 is never returned, although it has both
        // sums.
        Assert.Equal(compensated.Id, _orders.GetOrdersInPeriod(_db.Staff.Id, Day.Date, Day.Date.AddDays(1), true, false).Single().Id);
        Assert.Equal(withLimit.Id, _orders.GetOrdersInPeriod(_db.Staff.Id, Day.Date, Day.Date.AddDays(1), false, true).Single().Id);
        Assert.Equal(2, _orders.GetOrdersInPeriod(_db.Staff.Id, Day.Date, Day.Date.AddDays(1), true, true).Count());
    }

    [Fact]
    public async Task SelectOrderStaffAfterAsync_BatchesOfStaffOrders()
    {
        var first = Order<TakeAwayOrderStaff>(Day.AddHours(1));
        var second = Order<RegularOrderStaff>(Day.AddHours(2));
        Order<RegularOrderStaff>(Day.AddHours(-1));
        Order<RegularOrderStaff>(Day.AddHours(3)).Staff = null;
        _db.Context.SaveChanges();

        // The order before Day and the order without staff are both excluded, so two remain.
        Assert.Equal(2, await _orders.ReadTotalCountAsync(Day));
        // Pages follow order time: page 1 of size 1 holds the +1h order, page 2 the +2h order.
        Assert.Equal(first.Id, (await _orders.SelectOrderStaffAfterAsync(Day, 1, 1)).Single().Id);
        Assert.Equal(second.Id, (await _orders.SelectOrderStaffAfterAsync(Day, 2, 1)).Single().Id);
    }

    [Fact]
    public void JoinOrders_Filters()
    {
        var repository = new JoinOrderStaffRepository(_db.Factory);
        var region = new GeoRegion { CateringPoint = _db.CateringPoint };
        // Join orders in one region at one address, whose restaurant delivery time equals their
        // order time; the optional action changes one field.
        JoinDeliveryOrderStaff Join(int minutes, Action<JoinDeliveryOrderStaff> change = null)
        {
            var order = Order<JoinDeliveryOrderStaff>(Day.AddMinutes(minutes));
            order.GeoRegion = region;
            order.DeliveryAddress = "Ленина, 1";
            order.RestaurantDeliveryDateTimeUtc = Day.AddMinutes(minutes);
            change?.Invoke(order);
            return order;
        }
        var found = Join(10);
        Join(20, o => o.IsDeleted = true);
        Join(30, o => o.GeoRegion = new GeoRegion { CateringPoint = _db.CateringPoint });
        Join(90);
        var otherAddress = Join(40, o => o.DeliveryAddress = "Мира, 2");
        var sentByHand = Join(50, o => o.SendToRestaurantImmediately = true);
        var special = Join(55, o => o.OrderStaffStatusHistories.Add(new OrderStaffStatusHistory { StatusId = 12, CreatedByNavigation = _db.User }));
        _db.Context.SaveChanges();
        // The window runs from Day to one hour later, so the +90 minute order is always out, and
        // deleted orders and the other region never appear.
        var (from, to) = (Day, Day.AddHours(1));
        int[] Ids(IEnumerable<OrderStaff> orders) => orders.Select(o => o.Id).Order().ToArray();

        // The address filter keeps found and special, while null drops the filter and adds
        // otherAddress; the order sent to the restaurant by hand is left out of both.
        Assert.Equal(Ids(new[] { found, special }), Ids(repository.GetJoinOrdersByGeoRegion(region.Id, from, to, "Ленина, 1")));
        Assert.Equal(Ids(new[] { found, otherAddress, special }), Ids(repository.GetJoinOrdersByGeoRegion(region.Id, from, to, null)));
        // The restaurant-send query includes the hand-sent order but leaves out the order with
        // status 12 in its history.
        Assert.Equal(Ids(new[] { found, otherAddress, sentByHand }), Ids(repository.GetJoinOrdersByGeoRegionAndRestaurantDateSend(region.Id, from, to)));
    }

    [Fact]
    public void GetJoinOrdersToPay_CommittedInTheLastQuarterOfAnHour()
    {
        var repository = new JoinOrderStaffRepository(_db.Factory);
        OrderStaff Committed(int minutesAgo, Action<OrderStaff> change = null)
        {
            var order = Order<JoinDeliveryOrderStaff>(Day);
            order.CommittedUtc = Day.AddMinutes(-minutesAgo);
            order.RestaurantOrderId = "R-" + minutesAgo;
            change?.Invoke(order);
            return order;
        }
        // Only the order committed five minutes ago qualifies. Twenty minutes ago is too long, and
        // each other order is excluded by one change: status 11, a restaurant payment time, a
        // missing restaurant order id, or deletion.
        var toPay = Committed(5);
        Committed(20);
        Committed(6, o => o.StatusId = 11);
        Committed(7, o => o.RestaurantPaymentDateTimeUtc = Day);
        Committed(8, o => o.RestaurantOrderId = null);
        Committed(9, o => o.IsDeleted = true);
        _db.Context.SaveChanges();

        Assert.Equal(toPay.Id, repository.GetJoinOrdersToPay(Day, _db.CateringPoint.Id).Single().Id);
    }
}
