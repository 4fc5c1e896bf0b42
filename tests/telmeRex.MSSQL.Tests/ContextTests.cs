/*
 * Smoke tests for the data layer. One test checks that DbFactory hands out the TestDb context with
 * its seeded staff row. Two check that GenericRepository and UnitOfWork write through that shared
 * context. The last two build the SQL Server model without a live server, to check how the
 * functions translate and which entity types map to tables.
 */
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Repositories;
using Xunit;

namespace telmeRex.MSSQL.Tests;

public class ContextTests
{
    [Fact]
    public void DbFactory_OpensTheContextAndMakesTheSchema()
    {
        using var db = new TestDb();

        // The factory must return the very instance the test holds, so rows added through
        // repositories and rows saved by the test meet in one change tracker.
        Assert.Same(db.Context, db.Factory.DbContext);
        Assert.True(db.Context.Database.CanConnect());
        Assert.Equal("Иван", db.Context.Staff.Include(s => s.Client).Single().FirstName);
    }

    [Fact]
    public void GenericRepository_AddsListsAndFilters()
    {
        using var db = new TestDb();
        var repository = new GenericRepository(db.Factory);

        repository.Add(new DayOffCalendar { Date = new DateTime(2026, 1, 1) });
        repository.Add(new DayOffCalendar { Date = new DateTime(2026, 1, 7) });
        // Saved here because LINQ queries read the database, not entities that are only added to
        // the tracker.
        db.Context.SaveChanges();

        Assert.Equal(2, repository.GetAll<DayOffCalendar>().Count);
        // Only the second date falls on day 7, so the predicate yields exactly one row.
        Assert.Equal(new DateTime(2026, 1, 7), repository.GetAllBy<DayOffCalendar>(d => d.Date.Day == 7).Single().Date);
    }

    [Fact]
    public async Task UnitOfWork_CommitsWhatTheRepositoriesAdded()
    {
        using var db = new TestDb();
        // Options on the same connection let a second context read what the shared context has
        // written.
        var options = new DbContextOptionsBuilder<telmeRexContext>().UseSqlite(db.Context.Database.GetDbConnection()).Options;
        new UserRepository(db.Factory).AddRefreshToken(db.User.Id, "access", "refresh", new DateTime(2026, 12, 31));
        int Stored()
        {
            // A fresh context per call sees only rows already in the database, not ones still
            // pending in the shared tracker.
            using var request = new DbFactory(() => new telmeRexContext(options));
            return request.DbContext.User_RefreshToken.Count(t => t.RefreshToken == "refresh" && t.UserId == db.User.Id);
        }

        Assert.Equal(0, Stored());
        // Nothing is stored before the commit; CommitAsync then reports one row written, the
        // refresh token.
        Assert.Equal(1, await new UnitOfWork(db.Factory).CommitAsync());
        Assert.Equal(1, Stored());
    }

    [Fact]
    public void SqlServerModel_BuildsAndTranslatesBothSqlFunctions()
    {
        // No query runs, since ToQueryString only translates, so a server name that resolves
        // nowhere is enough.
        using var context = new telmeRexContext(new DbContextOptionsBuilder<telmeRexContext>()
            .UseSqlServer("Server=nowhere;Database=telmeRex").Options);

        var sql = context.CateringPoint
            .Where(c => telmeRexContext.IsCateringPointAllowedForUser(c.Id, "ivanov", 0))
            .Select(c => telmeRexContext.GetRatingAverage(c.Id).Select(r => r.RatingAverage).FirstOrDefault())
            .ToQueryString();

        Assert.Contains("[dbo].[IsCateringPointAllowedForUser]([c].[Id]", sql);
        Assert.Contains("FROM [dbo].[GetRatingAverage]([c].[Id])", sql);
    }

    [Fact]
    public void ProcedureResultSets_AreKeylessAndNoTables()
    {
        using var context = new telmeRexContext(new DbContextOptionsBuilder<telmeRexContext>()
            .UseSqlServer("Server=nowhere;Database=telmeRex").Options);
        var resultSets = new[]
        {
            typeof(GetAlfaOrderDebtsResult), typeof(GetRestaurantsListResult), typeof(GetChargesReportResult),
            typeof(GetUsedCompensationInPeriodResult), typeof(GetTransactionsFor1CResult), typeof(GetJoinDeliveryOrdersInPeriodResult),
            typeof(GetNotificationsForUserResult), typeof(GetTransactionsForStaffResult), typeof(GetCateringPointRating_Result)
        };

        // Procedure result types must be keyless and must not map to a table; the entity name
        // serves as the failure message, and AccessibleArea confirms that ordinary entities still
        // get a table.
        foreach (var entityType in resultSets.Select(t => context.Model.FindEntityType(t)))
            Assert.True(entityType.FindPrimaryKey() == null && entityType.GetTableName() == null, entityType.Name);
        Assert.Equal("AccessibleArea", context.Model.FindEntityType(typeof(AccessibleArea)).GetTableName());
    }
}
