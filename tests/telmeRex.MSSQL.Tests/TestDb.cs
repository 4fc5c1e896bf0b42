/*
 * Builds a telmeRexContext on an in-memory SQLite database for repository tests and seeds a city,
 * a client, a user, a staff member, a catering point and an access area. The constructor opens the
 * connection, wires a DbFactory whose contexts all share one options object, creates the schema,
 * adds every ChargeRule row, then saves twice. The New… helpers and NewBindingCard only add
 * entities to the shared context or build them unattached, so the caller must call SaveChanges
 * before querying. Dispose releases the factory before the connection.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Repositories;
using telmeRex.Shared.Enums;
using telmeRex.Utils;

namespace telmeRex.MSSQL.Tests;

/// <summary> telmeRexContext on SQLite in memory, made the way the service makes it, with the rows most tests need </summary>
public sealed class TestDb : IDisposable
{
    /// <summary>
    /// An in-memory SQLite database lives only while its connection stays open, so the constructor
    /// opens this connection and Dispose closes it last.
    /// </summary>
    private readonly SqliteConnection _connection = new("DataSource=:memory:");

    public DbFactory Factory { get; }
    public telmeRexContext Context => Factory.DbContext;

    public DicCity City { get; }
    public Client Client { get; }
    public User User { get; }
    public Staff Staff { get; }
    public CateringPoint CateringPoint { get; }
    public AccessibleArea Area { get; }

    public TestDb()
    {
        _connection.Open();
        // Every context the factory builds reuses these options and so the same open connection,
        // which means each context sees one database.
        var options = new DbContextOptionsBuilder<telmeRexContext>().UseSqlite(_connection).Options;
        Factory = new DbFactory(() => new telmeRexContext(options));
        Context.Database.EnsureCreated();

        // One DicChargeRule row per enum value, with Id equal to the numeric value, so
        // ChargeRuleId and CompensationRuleId set from ChargeRule.Day point at an existing row.
        foreach (var rule in Enum.GetValues<ChargeRule>())
            Context.DicChargeRule.Add(new DicChargeRule { Id = (short)rule, Name = rule.ToString() });
        // Order matters: NewClient reads City, NewStaff reads Client and User, and
        // NewCateringPoint reads City, Client and User, so moving any of these earlier would pass
        // null references.
        City = new DicCity { Name = "Москва", TimeZone = 3 };
        Client = NewClient("Рога и копыта");
        User = new User { Name = "ivanov", NewUserId = Guid.NewGuid(), RowCreateDateTime = DateTime.UtcNow };
        Staff = NewStaff("Иван");
        // Area is not added here; it reaches the database with the first saved transaction that
        // references it.
        Area = new AccessibleArea { Id = (int)AccessibleAreaId.B2C };
        CateringPoint = NewCateringPoint("Столовая");
        Context.SaveChanges();
        // The back link from User to Staff is set only after the first save, so both rows already
        // exist when the second save writes it.
        User.Staff = Staff;
        Context.SaveChanges();
    }

    /// <summary>
    /// Local holds only entities this context already tracks, so the second client reuses the type
    /// rows of the first instead of adding another row with Id 1. The client is not added itself;
    /// it is inserted through whatever added entity references it.
    /// </summary>
    public Client NewClient(string name) => new()
    {
        OrganizationName = name,
        City = City,
        ClientGroup = new ClientGroup { Name = name },
        ClinetType = Context.DicClientType.Local.FirstOrDefault() ?? new DicClientType { Id = 1, Name = "Организация" },
        OrganizationTypeNavigation = Context.DicOrganizationType.Local.FirstOrDefault() ?? new DicOrganizationType { Id = 1, Name = "ООО" }
    };

    public Staff NewStaff(string firstName, Client client = null)
    {
        var staff = new Staff
        {
            FirstName = firstName,
            Client = client ?? Client,
            UpdatedByNavigation = User,
            ChargeRuleId = (short)ChargeRule.Day,
            CompensationRuleId = (short)ChargeRule.Day
        };
        Context.Staff.Add(staff);
        return staff;
    }

    public CateringPoint NewCateringPoint(string name)
    {
        var point = new CateringPoint
        {
            Name = name,
            City = City,
            Client = Client,
            ChangedByNavigation = User,
            StatusNavigation = Context.DicCateringPointStatus.Local.FirstOrDefault()
                               ?? new DicCateringPointStatus { Id = (short)RestaurantStatus.Opened, Name = "Открыт" }
        };
        Context.CateringPoint.Add(point);
        return point;
    }

    /// <summary>
    /// The client is taken from the chosen staff member, so the transaction's client always matches
    /// its staff. Type defaults to 10, and all three timestamps get the same value.
    /// </summary>
    public Transaction NewTransaction(decimal sum, DateTime dateTimeUtc, Staff staff = null)
    {
        var transaction = new Transaction
        {
            Staff = staff ?? Staff,
            Client = (staff ?? Staff).Client,
            CateringPoint = CateringPoint,
            AccessibleArea = Area,
            Sum = sum,
            Type = 10,
            DateTimeUtc = dateTimeUtc,
            DateCreatedUtc = dateTimeUtc,
            DateUpdatedUtc = dateTimeUtc
        };
        Context.Transaction.Add(transaction);
        return transaction;
    }

    /// <summary> The repositories joined the way the service joins them </summary>
    public TransactionRepository Transactions(out AlfaRepository alfa, out ClientRepository clients) => Transactions(Factory, out alfa, out clients);

    /// <summary>
    /// Static so a test holding another factory can build the same graph; one StaffRepository and
    /// one ClientRepository instance are shared by AlfaRepository and TransactionRepository.
    /// </summary>
    public static TransactionRepository Transactions(DbFactory factory, out AlfaRepository alfa, out ClientRepository clients)
    {
        var staff = new StaffRepository(factory, new DayOffCalendarRepository(factory));
        clients = new ClientRepository(factory);
        alfa = new AlfaRepository(factory, staff, new CateringPointCoreRepository(factory), clients);
        return new TransactionRepository(factory, new ClientCommissionRepository(factory), new BindingCardsRepository(factory),
            alfa, clients, staff);
    }

    public BindingCard NewBindingCard(Staff staff)
    {
        var card = new BindingCard { Staff = staff, AlfaOrder = new AlfaOrders { RequestType = AlfaRequestType() } };
        Context.BindingCard.Add(card);
        return card;
    }

    /// <summary>
    /// Add returns an EntityEntry, and .Entity is the instance now tracked as Added.
    /// </summary>
    public DicAlfaRequestType AlfaRequestType() => Context.DicAlfaRequestType.Local.FirstOrDefault()
                                                   ?? Context.DicAlfaRequestType.Add(new DicAlfaRequestType { Id = (short)AlfaRequestTypes.Order }).Entity;

    public void Dispose()
    {
        // The factory goes first, while the connection it relies on is still open.
        Factory.Dispose();
        _connection.Dispose();
    }
}
