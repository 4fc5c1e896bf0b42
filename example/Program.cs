// The library's example: telmeRexContext on SQLite in memory (the stand-in for SQL Server), used the way the service
// uses it: a DbFactory, repositories and a UnitOfWork made with it, rows added and committed, then limits and spending read back.
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Repositories;
using telmeRex.Utils;

// Builds an in-memory SQLite database for telmeRexContext and wires one DbFactory into a
// UnitOfWork and the repositories, so they all share its context. It then saves a client, a staff
// member, a day-off entry and two payments in one commit, and prints what the repositories read
// back. The repositories only stage changes, and nothing reaches the database until
// unitOfWork.Commit, so the reads at the end must come after it.
using var connection = new SqliteConnection("DataSource=:memory:");
// The in-memory database exists only while this connection stays open, so it is opened here and
// kept open for the whole run.
connection.Open();
var options = new DbContextOptionsBuilder<telmeRexContext>().UseSqlite(connection).Options;
using var dbFactory = new DbFactory(() => new telmeRexContext(options));
var context = dbFactory.DbContext;
// Creates the schema from the model, so the repositories have tables to work with.
context.Database.EnsureCreated();

var unitOfWork = new UnitOfWork(dbFactory);
var dayOffCalendarRepository = new DayOffCalendarRepository(dbFactory);
var staffRepository = new StaffRepository(dbFactory, dayOffCalendarRepository);
var transactionRepository = new TransactionRepository(dbFactory, new ClientCommissionRepository(dbFactory),
    new BindingCardsRepository(dbFactory), null, new ClientRepository(dbFactory), staffRepository);

var today = DateTime.Today;
// Counts the days until the next Saturday, including today: a Wednesday gives (6 - 3 + 7) % 7 = 3,
// a Sunday gives 13 % 7 = 6, and a Saturday gives 0, which is today itself.
var saturday = today.AddDays(((int)DayOfWeek.Saturday - (int)today.DayOfWeek + 7) % 7);
var client = new Client
{
    OrganizationName = "Рога и копыта",
    City = new DicCity { Name = "Москва", TimeZone = 3 },
    ClientGroup = new ClientGroup { Name = "Основная" },
    ClinetType = new DicClientType { Id = 1, Name = "Организация" },
    OrganizationTypeNavigation = new DicOrganizationType { Id = 1, Name = "ООО" }
};
var user = new User { Name = "ivanov", NewUserId = Guid.NewGuid() };
var staff = new Staff
{
    Client = client,
    UpdatedByNavigation = user,
    FirstName = "Иван",
    MaxBalance = 500,
    Compensation = 300,
    ChargeRule = new DicChargeRule { Id = (short)ChargeRule.Day, Name = "День" }
};
// Reuses the same DicChargeRule instance, so only one row with that Id is inserted; a second
// instance with the same key would clash in the change tracker.
staff.CompensationRule = staff.ChargeRule;
var cateringPoint = new CateringPoint
{
    Name = "Столовая №1", City = client.City, Client = client, ChangedByNavigation = user,
    StatusNavigation = new DicCateringPointStatus { Id = 0, Name = "Открыт" }
};
var area = new AccessibleArea();
context.AddRange(staff, new DayOffCalendar { Date = saturday });
// Both payments fall on the current UTC day, at 9:00 and 13:00, so both lie in the range queried
// below.
context.Transaction.AddRange(
    new Transaction { Staff = staff, Client = client, CateringPoint = cateringPoint, AccessibleArea = area, Sum = 120, DateTimeUtc = DateTime.UtcNow.Date.AddHours(9) },
    new Transaction { Staff = staff, Client = client, CateringPoint = cateringPoint, AccessibleArea = area, Sum = 80, DateTimeUtc = DateTime.UtcNow.Date.AddHours(13) });
unitOfWork.Commit();

// Runs after the commit, when staff.Id has been assigned by the save.
var found = staffRepository.GetStaff(staff.Id);
Console.WriteLine($"Staff: {found.FirstName}, client {found.Client.OrganizationName}");
Console.WriteLine($"Current limit today: {staffRepository.GetCurrentLimit(found, DateTime.UtcNow)}");
Console.WriteLine($"Current limit on {saturday:yyyy-MM-dd} (day off): {staffRepository.GetCurrentLimit(found, saturday)}");
Console.WriteLine($"Spent today: {transactionRepository.GetTransactionsSumInPeriod(staff.Id, DateTime.UtcNow.Date, DateTime.UtcNow.Date.AddDays(1))}");
Console.WriteLine($"Is {saturday:yyyy-MM-dd} a day off: {dayOffCalendarRepository.IsDayOff(saturday)}");
Console.WriteLine($"Is {saturday.AddDays(1):yyyy-MM-dd} a day off: {dayOffCalendarRepository.IsDayOff(saturday.AddDays(1))}");
