/*
 * Checks that repository methods backed by stored procedures and table-valued functions issue the
 * expected command text. Every call runs on a SqlServerQuery factory, whose interceptor throws at
 * the first command. The captured text must start with the statement listed beside the call, with
 * the parameter names in that order. A last check confirms that the model maps the notification
 * procedure's result type.
 */
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Repositories;
using Xunit;

namespace telmeRex.MSSQL.Tests;

/// <summary> Calls of stored procedures and SQL functions, which only SQL Server holds: each call is translated on the SqlServer provider up to the command it would run </summary>
public class SqlServerProcedureTests
{
    [Fact]
    public async Task ProcedureAndFunctionCalls_ReachSqlServerWithTheirParameters()
    {
        using var factory = SqlServerQuery.Factory();
        var staff = new StaffRepository(factory, new DayOffCalendarRepository(factory));
        var points = new CateringPointCoreRepository(factory);
        // Builds the transaction repositories on the same capturing factory; only the alfa one is
        // used below, the other out value is discarded.
        var transactions = TestDb.Transactions(factory, out var alfa, out _);
        var day = new DateTime(2026, 3, 2);
        // Each pair holds a synchronous repository call and the start of the command it must
        // issue. Text after the listed parameters is not compared.
        var calls = new (Action Call, string Sql)[]
        {
            (() => staff.GetChargesReport(1, day, day.AddDays(1)), "EXECUTE [dbo].[GetChargesReport] @staffId, @dateFromUtc, @dateToUtc"),
            (() => staff.GetUsedCompensationInPeriod(1, day, day.AddDays(1)).ToList(),
                "select * from [dbo].[GetUsedCompensationInPeriod](@staffId, @periodStartDateTimeUtc, @periodEndDateTimeUtc)"),
            (() => transactions.CalculateSurcharge(new Transaction { StaffId = 1, Sum = 100, DateTimeUtc = day, DateCreatedUtc = day }),
                "EXECUTE [dbo].[GetSurchargeSum] @transactionDateUtc, @createdDateUtc, @staffId,@transactionSum, @restaurantId, @productTypeId, @clientProductType, @surchargeSum OUTPUT"),
            (() => transactions.GetTransactionsForStaff("ivanov", 1, 20, null, out _), "EXECUTE [dbo].[GetTransactionsForStaff] @page, @limit, @username, @type, @totalCount OUT"),
            (() => alfa.GetDebtOrders(1, out _, out _), "EXECUTE [dbo].[GetAlfaOrderDebts] @staffId, @withFrozenDebts, @secondsToWait, @dateCreatedUtc, @clientId"),
            (() => points.GetRestaurantsList("ivanov", 1, 20, null, null, null, null, null, null, null, null, null, new[] { 1, 2 }, null, true, true, out _),
                "EXECUTE [dbo].[GetRestaurantsList] @page, @limit, @username, @name, @latitude, @longitude, @sortType, @loyalty"),
            (() => new JoinOrderStaffRepository(factory).GetJoinGeoRegionsByLatLng("55.7", "37.6"), "EXECUTE [dbo].[GetCateringPointByGeoRegion] @Lat, @Lng, @CateringPointId"),
            (() => new JoinOrderStaffRepository(factory).GetJoinDeliveryOrdersInPeriod("ivanov", "Admin", day, day.AddDays(1), "1,2", 1, 20, out _),
                "EXECUTE [dbo].[GetJoinDeliveryOrdersInPeriod] @page, @pageSize, @dateFromUtc, @dateToUtc, @cateringPointIds, @username, @userRole, @totalCount OUT"),
            (() => new UserRepository(factory).GetAccessibleAreaAncestorByUser(1), "EXECUTE [dbo].[GetAccessibleAreaAncestorByUser] @userId"),
            (() => new NotificationRepository(factory).GetNotificationsForUser("ivanov", day, 1),
                "EXECUTE [dbo].[GetNotificationsForUser] @Username, @TimeUtc, @DicNotificationContentTypeId"),
            (() => new IFreeSchemaRepository(factory).GetTransactions(1, 20, null, null, day, null, out _),
                "EXECUTE [dbo].[GetTransactionsFor1C] @page, @pageSize, @clientId, @cateringPointId, @dateFromUtc, @dateTomUtc, @totalCount OUT")
        };

        // Task.Run wraps the synchronous call in a task, so SqlOf can await the Captured exception
        // thrown inside it.
        foreach (var (call, sql) in calls)
            Assert.StartsWith(sql, await SqlServerQuery.SqlOf(() => Task.Run(call)));
        // The notification result type must be part of the model and expose Status and Name.
        var notification = factory.DbContext.Model.FindEntityType(typeof(GetNotificationsForUserResult));
        Assert.All(new[] { "Status", "Name" }, column => Assert.NotNull(notification.FindProperty(column)));
    }
}
