/*
 * Tests two repositories, each on a fresh TestDb per test. ReportTests builds OperationsReport
 * rows with the Operation helper, optionally linking an order through WithOrder. It checks
 * ReportRepository's counting, filtering, search, paging, DTO projection, lookups by linked ids,
 * compensation selections and batch create, update and delete. FreeSchemaTests checks
 * IFreeSchemaRepository on clients, catering points, reports, payments, contracts and cabinet
 * payments. The helpers only add to the shared context, so each test calls SaveChanges before it
 * queries.
 */
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Repositories;
using telmeRex.Shared.Enums;
using telmeRex.Utils;
using Xunit;

namespace telmeRex.MSSQL.Tests;

public class ReportTests : IDisposable
{
    private static readonly DateTime Day = new(2026, 3, 2, 9, 0, 0);
    private readonly TestDb _db = new();
    private readonly ReportRepository _reports;

    public ReportTests() => _reports = new ReportRepository(_db.Factory);

    public void Dispose() => _db.Dispose();

    /// <summary>
    /// Adds an operation for the seeded staff member at Day plus the given whole hours; with a null
    /// point the operation is linked to no catering point.
    /// </summary>
    private OperationsReport Operation(decimal sum, int hours, CateringPoint point = null, int operationType = 1)
    {
        var operation = new OperationsReport { Staff = _db.Staff, Sum = sum, DateTimeUtc = Day.AddHours(hours), CateringPoint = point, OperationType = operationType };
        _db.Context.OperationsReport.Add(operation);
        return operation;
    }

    /// <summary>
    /// Links a new take-away order, or a join order for any other type. It adds a dictionary row
    /// for the type and reuses the first tracked status, so all linked orders share one status row.
    /// </summary>
    private OperationsReport WithOrder(OperationsReport operation, OrderDeliveryType type)
    {
        operation.OrderStaff = type == OrderDeliveryType.TakeAway ? new TakeAwayOrderStaff() : new JoinDeliveryOrderStaff();
        operation.OrderStaff.Client = _db.Client;
        operation.OrderStaff.CateringPoint = _db.CateringPoint;
        operation.OrderStaff.CreatedByNavigation = _db.User;
        operation.OrderStaff.Type = _db.Context.DicOrderType.Add(new DicOrderType { Id = (byte)type }).Entity;
        operation.OrderStaff.Status = _db.Context.DicOrderStaffStatus.Local.FirstOrDefault() ?? _db.Context.DicOrderStaffStatus.Add(new DicOrderStaffStatus()).Entity;
        return operation;
    }

    /// <summary>
    /// Keeps the sequence, so asserts that use it also check the order of the results.
    /// </summary>
    private static int[] Ids(IEnumerable<OperationsReport> operations) => operations.Select(o => o.Id).ToArray();

    [Fact]
    public async Task SelectOperationsAsync_FiltersByTypesAndDates_ThenPages()
    {
        var takeAway = WithOrder(Operation(100, 1, _db.CateringPoint), OrderDeliveryType.TakeAway);
        var join = WithOrder(Operation(200, 2, _db.CateringPoint), OrderDeliveryType.JoinDelivery);
        var payment = Operation(300, 3, _db.CateringPoint);
        payment.Transaction = _db.NewTransaction(300, Day);
        payment.Transaction.Type = 10;
        var compensation = Operation(500, 4, operationType: 0);
        _db.Context.SaveChanges();
        var staff = _db.Staff.Id;

        // Both bounds are inclusive: the window from +2h to +3h counts the operations at exactly
        // +2h and +3h.
        Assert.Equal(4, await _reports.SelectOperationsTotalCountAsync(staff, Day, Day.AddDays(1)));
        Assert.Equal(2, await _reports.SelectOperationsTotalCountAsync(staff, Day.AddHours(2), Day.AddHours(3)));
        // Without filters, all four operations come back newest first.
        Assert.Equal(Ids(new[] { compensation, payment, join, takeAway }), Ids(await _reports.SelectOperationsAsync(staff, 1, 10, null, null, null, null, null)));
        Assert.Equal(Ids(new[] { takeAway }),
            Ids(await _reports.SelectOperationsAsync(staff, 1, 10, null, null, new[] { OrderDeliveryType.TakeAway }, null, null)));
        Assert.Equal(Ids(new[] { payment }),
            Ids(await _reports.SelectOperationsAsync(staff, 1, 10, null, null, null, new[] { (TransactionType)10 }, null)));
        // Order-type and transaction-type filters combine as alternatives: together they return
        // the union of what each returns alone.
        Assert.Equal(Ids(new[] { payment, join }),
            Ids(await _reports.SelectOperationsAsync(staff, 1, 10, null, null, new[] { OrderDeliveryType.JoinDelivery }, new[] { (TransactionType)10 }, null)));
        Assert.Equal(Ids(new[] { payment, join }), Ids(await _reports.SelectOperationsAsync(staff, 1, 10, Day.AddHours(2), Day.AddHours(3), null, null, null)));

        // Page 2 of size 3 holds the fourth and last row, and TotalPages is 2 because four rows
        // need two pages of three.
        var page = await _reports.SelectOperationsAsync(staff, 2, 3, null, null, null, null, null);
        Assert.Equal(Ids(new[] { takeAway }), Ids(page));
        Assert.Equal((4, 2, 2, 3), (page.TotalCount, page.TotalPages, page.Page, page.PageSize));
    }

    [Fact]
    public async Task SelectOperationsAsync_Search()
    {
        var canteen = _db.CateringPoint;
        // The canteen's name contains "15", so a search on "15" can match its operations by name
        // and the others by sum (15, 150, 1500).
        canteen.Name = "столовая 15";
        var cafe = _db.NewCateringPoint("кафе пополнение");
        var first = Operation(150, 1, cafe);
        var second = Operation(1500, 2, canteen);
        var third = Operation(42, 3, canteen);
        var compensation = Operation(15, 4, operationType: 0);
        var older = Operation(200, 0, operationType: 0);
        _db.Context.SaveChanges();
        var staff = _db.Staff.Id;
        Task<int[]> Search(string text) => _reports.SelectOperationsAsync(staff, 1, 10, null, null, null, null, text).ContinueWith(t => Ids(t.Result));

        // The capitalised term matches only the two operations without a point, while its
        // lowercase stem also matches the cafe, whose name holds it in lowercase. Each expected
        // array also fixes the order in which search results come back.
        Assert.Equal(Ids(new[] { compensation, older }), await Search("Пополнение"));
        Assert.Equal(Ids(new[] { compensation, first, second, third }), await Search("15"));
        Assert.Equal(Ids(new[] { first, compensation, older }), await Search("попол"));
        Assert.Equal(Ids(new[] { third, second }), await Search("столов"));
    }

    [Fact]
    public async Task FindOperationAsync_FillsTheDto()
    {
        _db.Client.LegalEntity = "ООО Рога";
        var operation = WithOrder(Operation(300, 1, _db.CateringPoint), OrderDeliveryType.TakeAway);
        // Two menu lines share the dish; the deleted one must not appear, which leaves one dish
        // with count 2.
        var dish = new MenuClientDishes { DishName = "Борщ", Price = 150, DishCategory = new DicDishesCategory { CateringPoint = _db.CateringPoint } };
        operation.OrderStaff.OrderStaffMenus.Add(new OrderStaffMenu { Dish = dish, DishCount = 2, CreatedByNavigation = _db.User });
        operation.OrderStaff.OrderStaffMenus.Add(new OrderStaffMenu { Dish = dish, DishCount = 1, IsDeleted = true, CreatedByNavigation = _db.User });
        operation.Transaction = _db.NewTransaction(300, Day);
        operation.Transaction.CompensationSum = 250;
        var bare = Operation(500, 2, operationType: 0);
        _db.Context.SaveChanges();

        var dto = await _reports.FindOperationAsync(operation.Id);

        // Name and time zone come from the seeded point, and the legal entity from the client set
        // just above.
        Assert.Equal(("Столовая", "ООО Рога", 3), (dto.CateringPoint.Name, dto.CateringPoint.LegalEntity, dto.CateringPoint.TimeZone));
        Assert.Equal(("Борщ", 2), (dto.OrderStaff.Dishes.Single().Name, dto.OrderStaff.Dishes.Single().Count));
        Assert.Equal((byte)OrderDeliveryType.TakeAway, dto.OrderStaff.Type.Id);
        Assert.Equal(250, dto.Transaction.CompensationSum);
        var plain = await _reports.FindOperationAsync(bare.Id);
        // An operation with nothing linked yields null sections, and an unknown id yields null.
        Assert.True(plain.CateringPoint == null && plain.OrderStaff == null && plain.Transaction == null);
        Assert.Null(await _reports.FindOperationAsync(999));
    }

    [Fact]
    public async Task SelectionsAndChanges()
    {
        var payment = Operation(300, 1, _db.CateringPoint);
        payment.Transaction = _db.NewTransaction(300, Day);
        var order = WithOrder(Operation(100, 2, _db.CateringPoint), OrderDeliveryType.TakeAway);
        var bank = Operation(50, 3);
        bank.AlfaOrders = new AlfaOrders { RequestType = _db.AlfaRequestType() };
        // The compensation queries return only the 500 row and skip the -20 row of the same type
        // and time; the type 7 row comes back only from the reset query.
        var compensation = Operation(500, 5, operationType: (int)OperationType.CompensationInIt);
        var reset = Operation(-500, 5, operationType: 7);
        Operation(-20, 5, operationType: (int)OperationType.CompensationInIt);
        _db.Context.SaveChanges();

        Assert.Equal(payment.Id, (await _reports.SelectByTransactionIdAsync(new[] { payment.TransactionId.Value })).Single().Id);
        Assert.Equal(order.Id, (await _reports.SelectByOrderStaffIdAsync(new[] { order.OrderStaffId.Value })).Single().Id);
        Assert.Equal(bank.Id, (await _reports.SelectByAlfaOrdersIdAsync(new[] { bank.AlfaOrdersId.Value })).Single().Id);
        Assert.Equal(compensation.Id, (await _reports.SelectCompensationOperationsByDateTimeAsync(Day.AddHours(5))).Single().Id);
        // At +4h, before the row's time, nothing is found.
        Assert.Empty(await _reports.SelectCompensationOperationsByDateTimeAsync(Day.AddHours(4)));
        Assert.Equal(compensation.Id, (await _reports.SelectCompensationOperationsByDateAsync(Day.Date, _db.Staff.Id)).Single().Id);
        Assert.Empty(await _reports.SelectCompensationOperationsByDateAsync(Day.Date.AddDays(1), _db.Staff.Id));
        Assert.Equal(reset.Id, (await _reports.SelectResetCompensationOperationsByDateTimeAsync(Day.AddHours(5), 7)).Single().Id);

        await _reports.CreateAsync(new[] { new OperationsReport { StaffId = _db.Staff.Id, Sum = 77, DateTimeUtc = Day.AddHours(8) } });
        // The copy is read without tracking and the tracker is then cleared, so UpdateAsync gets a
        // detached copy and meets no tracked instance with the same key.
        var created = _db.Context.OperationsReport.AsNoTracking().Single(o => o.Sum == 77);
        created.Sum = 78;
        _db.Context.ChangeTracker.Clear();
        await _reports.UpdateAsync(new[] { created });
        Assert.Equal(78, _db.Context.OperationsReport.AsNoTracking().Single(o => o.Id == created.Id).Sum);
        await _reports.DeleteAsync(new[] { created });
        // Six rows were saved at the start, and the created row has been removed again.
        Assert.Equal(6, _db.Context.OperationsReport.Count());
    }
}

public class FreeSchemaTests : IDisposable
{
    /// <summary>
    /// The first day of a month, so AddMonths yields whole-month periods.
    /// </summary>
    private static readonly DateTime Day = new(2026, 3, 1);
    private readonly TestDb _db = new();
    private readonly IFreeSchemaRepository _repository;

    public FreeSchemaTests() => _repository = new IFreeSchemaRepository(_db.Factory);

    public void Dispose() => _db.Dispose();

    /// <summary>
    /// Adds a client with default INN and KPP; it stays only tracked until SaveChanges.
    /// </summary>
    private Client1 Client(string name, short type, string contractor, string inn = "7700000000", string kpp = "770001001")
    {
        var client = new Client1 { OrganizationName = name, ClinetTypeId = type, Contractor = contractor, INN = inn, KPP = kpp };
        _db.Context.Client1.Add(client);
        return client;
    }

    [Fact]
    public void ClientsAndCateringPoints_ByTypeAndContractor_WithPaging()
    {
        Client("Первый", 1, "Иванов и партнёры");
        var second = Client("Второй", 1, "Петров");
        Client("Третий", 2, "Иванов");
        _db.Context.CateringPoint1.Add(new CateringPoint1 { Name = "Столовая", Address = "Ленина, 1", Client = second, StatusNavigation = _db.CateringPoint.StatusNavigation });
        _db.Context.SaveChanges();

        // Filtering by type 1 gives the two clients of that type, in insertion order.
        Assert.Equal(new[] { "Первый", "Второй" }, _repository.GetClients(1, 10, 1, null, out var total).Select(c => c.OrganizationName));
        Assert.Equal(2, total);
        Assert.Equal(new[] { "Второй" }, _repository.GetClients(2, 1, 1, null, out total).Select(c => c.OrganizationName));
        // The contractor text matches by containment and ignores type: both the exact contractor
        // and the longer one that contains it match.
        Assert.Equal(new[] { "Первый", "Третий" }, _repository.GetClients(1, 10, null, "Иванов", out total).Select(c => c.OrganizationName));
        var point = _repository.GetCateringPoints(1, 10, null, out total).Single();
        Assert.Equal((1, "Столовая"), (total, point.Name));
        // An id that no point has returns nothing.
        Assert.Empty(_repository.GetCateringPoints(1, 10, point.Id + 1, out total));
    }

    [Fact]
    public async Task Reports_FilteredSavedAndQueued()
    {
        var client = Client("Первый", 1, null);
        var other = Client("Второй", 1, null);
        // A report for the month at the given offset, ending the day before the next month starts,
        // with act and bill numbers built from the offset.
        Report1 Report(Client1 owner, int month, bool processed = false, bool accepted = false) => new()
        {
            Client = owner, PeriodStart = Day.AddMonths(month), PeriodEnd = Day.AddMonths(month + 1).AddDays(-1), ActNumber = "A" + month, BillNumber = "B" + month,
            ProcessedDateUtc = processed ? Day : null, AcceptedDateUtc = accepted ? Day : null
        };
        var march = Report(client, 0, processed: true);
        var april = Report(client, 1, accepted: true);
        _db.Context.Report1.AddRange(march, april, Report(other, 0));
        _db.Context.SaveChanges();

        Assert.Equal(3, _repository.GetReports(1, 10, null, null, null, null, null, out var total).Count);
        var firstPage = _repository.GetReports(1, 1, new[] { client.Id }, null, null, null, null, out total);
        // Total counts every match, while the page holds only one.
        Assert.Equal((1, 2), (firstPage.Count, total));
        Assert.Equal(april.Id, _repository.GetReports(1, 10, new[] { client.Id }, Day.AddMonths(1), Day.AddMonths(2), null, null, out total).Single().Id);
        Assert.Equal(april.Id, _repository.GetReports(1, 10, new[] { client.Id }, Day.AddMonths(1), null, null, null, out total).Single().Id);
        // An end bound at the start of the second month leaves out the report that starts there.
        Assert.Equal(march.Id, _repository.GetReports(1, 10, new[] { client.Id }, null, Day.AddMonths(1), null, null, out total).Single().Id);
        // Processed true picks march; processed false with accepted true picks april; accepted
        // false alone picks march.
        Assert.Equal(march.Id, _repository.GetReports(1, 10, new[] { client.Id }, null, null, true, null, out total).Single().Id);
        Assert.Equal(april.Id, _repository.GetReports(1, 10, new[] { client.Id }, null, null, false, true, out total).Single().Id);
        Assert.Equal(march.Id, _repository.GetReports(1, 10, new[] { client.Id }, null, null, null, false, out total).Single().Id);

        // A change is reported only when the act or bill number differs from the stored one.
        Assert.False(_repository.CheckReportOnChangeForActBillNumber(march.Id, "A0", "B0"));
        Assert.True(_repository.CheckReportOnChangeForActBillNumber(march.Id, "A0", "B9"));
        // Null act, bill or processed arguments keep the stored values, so the bill stays B0 and
        // the processed date stays Day, while the paid date and sum are set.
        await _repository.SaveReportAccountsInfo(march.Id, "A-new", null, null, Day.AddDays(3), 1200);
        var saved = _db.Context.Report1.AsNoTracking().Single(r => r.Id == march.Id);
        Assert.Equal(("A-new", "B0", (DateTime?)Day, (DateTime?)Day.AddDays(3), 1200m), (saved.ActNumber, saved.BillNumber, saved.ProcessedDateUtc, saved.PaidDateUtc, saved.PaidSum));
        // An unknown report id throws ArgumentException.
        await Assert.ThrowsAsync<ArgumentException>(() => _repository.SaveReportAccountsInfo(999, null, null, null, null, null));

        var report = new Report { Client = _db.Client, Period = new ReportingPeriod { Client = _db.Client }, PeriodStart = Day, PeriodEnd = Day.AddMonths(1) };
        _db.Context.Report.Add(report);
        _db.Context.SaveChanges();
        var before = DateTime.UtcNow;
        // The queue row is stamped with the current UTC time, so it must fall between the two
        // readings.
        await _repository.SaveReportActFileQueue(report.Id);
        var after = DateTime.UtcNow;
        var queued = _db.Context.ReportActFileQueue.AsNoTracking().Single();
        Assert.Equal(report.Id, queued.ReportId);
        Assert.InRange(queued.CreatedUtc, before, after);
    }

    [Fact]
    public void PaymentsAndContracts_CreatedThenUpdatedByTheir1CIds()
    {
        var client = Client("Первый", 1, null);
        var other = Client("Второй", 1, null);
        _db.Context.SaveChanges();

        // SavePayment finds the row by its 1C payment id: the second call with p-1 rewrites the
        // client, sum, contract and income of the same row instead of adding a new one.
        var created = _repository.SavePayment(client.Id, 10000, Day, "p-1", "c-1", true);
        var updated = _repository.SavePayment(other.Id, 20000, Day.AddDays(1), "p-1", "c-2", false);
        Assert.Equal(created.Id, updated.Id);
        Assert.Equal((other.Id, 20000, "c-2", false), (_repository.GetPayment("p-1").ClientId, _db.Context.Payment.Single().SumInKop, _db.Context.Payment.Single().ContractId_1C, _db.Context.Payment.Single().Income.Value));
        // CreatePayment adds a second row, and UpdatePayment changes an existing row but returns
        // null when no row has the id.
        Assert.Equal(2, _repository.CreatePayment(client.Id, 500, Day, "p-2", null, true).Id);
        Assert.Equal(700, _repository.UpdatePayment(client.Id, 700, Day, "p-2", null, true).SumInKop);
        Assert.Null(_repository.UpdatePayment(client.Id, 700, Day, "p-3", null, true));
        Assert.Null(_repository.GetPayment("p-3"));

        // Contracts follow the same rule, keyed by their id: the second save replaces the name,
        // type and counterparty name.
        _repository.SaveContract("g-1", Day, 1, "Договор", "Первый");
        _repository.SaveContract("g-1", Day.AddDays(1), 2, "Договор №2", "Второй");
        Assert.Equal(("Договор №2", (short)2, "Второй"), (_repository.GetContract("g-1").Name, _repository.GetContract("g-1").Type, _repository.GetContract("g-1").ContragentName));
        _repository.CreateContract("g-2", null, 1, "Второй договор", null);
        Assert.Equal("Изменён", _repository.UpdateContract("g-2", null, 1, "Изменён", null).Name);
        Assert.Null(_repository.UpdateContract("g-3", null, 1, "нет", null));
        Assert.Equal(2, _repository.GetAllContracts().Count());
    }

    [Fact]
    public void UpdateClientShortName_ByInnAndKppInAnyCase()
    {
        Client("Первый", 1, null, "77AB000000", "77AB01001");
        _db.Context.SaveChanges();

        // The INN is found despite the different case; an unmatched KPP leaves nothing to update
        // and surfaces as a NullReferenceException.
        Assert.Equal("Первый кратко", _repository.UpdateClientShortName("Первый кратко", "77ab000000", "77AB01001").ShortName);
        Assert.Throws<NullReferenceException>(() => _repository.UpdateClientShortName("нет", "77ab000000", "000"));
    }

    [Fact]
    public void GetCabinetPayments_ByPeriod()
    {
        CabinetPayments Payment(int month) => new()
            { Client = _db.Client, ClientGroup = _db.Client.ClientGroup, PeriodStart = Day.AddMonths(month), PeriodEnd = Day.AddMonths(month + 1).AddDays(-1), CabinetCount = month };
        // Three consecutive monthly periods: the range up to Day plus two months takes the first
        // two, and page 2 of size 1 holds the second.
        _db.Context.CabinetPayments.AddRange(Payment(0), Payment(1), Payment(2));
        _db.Context.SaveChanges();

        Assert.Equal(new[] { 0, 1 }, _repository.GetCabinetPayments(1, 10, Day, Day.AddMonths(2), out var total).Select(p => p.CabinetCount));
        Assert.Equal(2, total);
        Assert.Equal(new[] { 1 }, _repository.GetCabinetPayments(2, 1, Day, Day.AddMonths(2), out total).Select(p => p.CabinetCount));
    }
}
