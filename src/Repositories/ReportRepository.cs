/*
 * Reads, filters, searches and pages operations report rows through the EF Core context supplied
 * by the base repository, and adds, updates and removes batches of them. A listing query starts
 * from one staff member's rows. It passes through FilterOperationsReports for type and date
 * filters, then through either SearchAndSortOperationsByString or a newest-first order, before
 * PagedList cuts out the requested page. Lookup methods fetch rows by related ids, by an exact
 * compensation timestamp or by a calendar date. Each write method saves its whole batch with a
 * single SaveChangesAsync call.
 */
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Dtos.Operations;
using telmeRex.MSSQL.Helpers;
using telmeRex.MSSQL.Interfaces;
using telmeRex.MSSQL.Models;
using telmeRex.Shared.Enums;
using telmeRex.Utils;

namespace telmeRex.MSSQL.Repositories;

public class ReportRepository : GenericRepository, IReportRepository
{
    public ReportRepository(DbFactory dbFactory) : base(dbFactory)
    {
    }

    /// <summary>
    /// Compensation terms. If the whole lowercased search string equals one of them, results are
    /// limited to CompensationInIt operations. If the search string is only part of a term,
    /// compensation operations are added to the name matches.
    /// </summary>
    private static readonly string[] CompensationSpecialChar =
    [
        "пополнение",
        "начисление",
        "компенсация",
        "пополнения",
        "начисления",
        "компенсации",
        "пополнении",
        "начислении"
    ];

    /// <summary>
    /// Both date bounds are inclusive, and the count skips includes and ordering.
    /// </summary>
    public Task<int> SelectOperationsTotalCountAsync(int staffId, DateTime fromUtc, DateTime toUtc)
    {
        return Context.OperationsReport
            .AsNoTracking()
            .Where(t => t.StaffId == staffId && t.DateTimeUtc >= fromUtc && t.DateTimeUtc <= toUtc)
            .CountAsync();
    }

    public Task<PagedList<OperationsReport>> SelectOperationsAsync(int staffId,
        int page,
        int limit,
        DateTime? fromUtc,
        DateTime? toUtc,
        OrderDeliveryType[] orderDeliveryTypes,
        TransactionType[] transactionTypes,
        string? searchString)
    {
        // AsNoTracking means the loaded entities are not tracked, so changing them later needs
        // UpdateAsync, which attaches them with UpdateRange.
        var query = Context.OperationsReport
            .AsNoTracking()
            .Include(@or => @or.OrderStaff)
            .ThenInclude(os => os.Status)
            .Include(@or => @or.OrderStaff)
            .ThenInclude(os => os.Type)
            .Include(@or => @or.Transaction)
            .Include(@or => @or.CateringPoint)
            .ThenInclude(@or => @or.CateringPoint_TakeAway)
            .Include(@or => @or.CateringPoint.City)
            .Where(@or => @or.StaffId == staffId);

        query = FilterOperationsReports(fromUtc, toUtc, orderDeliveryTypes, transactionTypes, query);

        // An empty string is not null, so it still takes the search path. There it counts as
        // compensation terminology, because every listed term contains the empty string.
        query = searchString is not null
            ? SearchAndSortOperationsByString(searchString, query)
            : query.OrderByDescending(x => x.DateTimeUtc);
        
        return PagedList<OperationsReport>.CreateAsync(query, page, limit);
    }

    /// <summary>
    /// The includes are applied before ReportMapper projects the query. The id filter runs on the
    /// mapped result, and a missing id gives null.
    /// </summary>
    public async Task<OperationsReportDto?> FindOperationAsync(int operationId)
    {
        return await ReportMapper.MapOperationsReportToDto(Context.OperationsReport
                .Include(@or => @or.OrderStaff)
                .ThenInclude(os => os.OrderStaffMenus)
                .ThenInclude(osm => osm.Dish)
                .Include(x => x.CateringPoint)
                .ThenInclude(cp => cp.Client)
                .ThenInclude(cp => cp.City)
                .Include(@or => @or.Transaction)
                .AsQueryable())
            .FirstOrDefaultAsync(@or => @or.Id == operationId);
    }

    #region Private functions

    /// <summary>
    /// When both type lists are non-empty, a row passes if it matches either list, not both. A null
    /// or empty list adds no filter. The casts compare the stored numeric type values with the enum
    /// values.
    /// </summary>
    private IQueryable<OperationsReport> FilterOperationsReports(DateTime? fromUtc, DateTime? toUtc,
        OrderDeliveryType[] orderDeliveryTypes, TransactionType[] transactionTypes, IQueryable<OperationsReport> query)
    {
        if (orderDeliveryTypes is {Length: > 0} && transactionTypes is {Length: > 0})
            query = query.Where(@or =>
                orderDeliveryTypes.Contains((OrderDeliveryType)@or.OrderStaff.Type.Id) ||
                transactionTypes.Contains((TransactionType)@or.Transaction.Type));
        else if (orderDeliveryTypes is {Length: > 0})
            query = query.Where(@or => orderDeliveryTypes.Contains((OrderDeliveryType)@or.OrderStaff.Type.Id));
        else if (transactionTypes is {Length: > 0})
            query = query.Where(@or => transactionTypes.Contains((TransactionType)@or.Transaction.Type));

        // A missing bound leaves that side of the range open, and a given bound is inclusive.
        if (fromUtc.HasValue)
            query = query.Where(@or => @or.DateTimeUtc >= fromUtc);

        if (toUtc.HasValue)
            query = query.Where(@or => @or.DateTimeUtc <= toUtc);

        return query;
    }

    private IQueryable<OperationsReport> SearchAndSortOperationsByString(string searchString,
        IQueryable<OperationsReport> query)
    {
        // The string is lowercased once and reused both for the in-memory term checks and for the
        // database predicates.
        var lowerSearchString = searchString.ToLower();
        // An exact term skips name matching entirely and returns only compensation rows, newest
        // first.
        if (CompensationSpecialChar.Contains(lowerSearchString))
        {
            query = query
                .Where(x => x.OperationType == (int) OperationType.CompensationInIt)
                .OrderByDescending(x => x.DateTimeUtc);
        }
        else
        {
            // This check runs in memory against the fixed array, not in the database.
            var isCompensationTerminology = CompensationSpecialChar.Any(csc => csc.Contains(lowerSearchString));
            IOrderedQueryable<OperationsReport> orderedQuery;

            // For a numeric search such as "12", rows match by name or by a sum whose text starts
            // with "12". Sums 12 and 120 both match, rows matched by sum sort first, and the
            // smaller sum comes first. Rows matched only by name follow, ordered by where "12"
            // first appears in the name.
            if (int.TryParse(lowerSearchString, out _))
                orderedQuery = query
                    .Where(x => x.CateringPoint.Name.Contains(lowerSearchString)
                                || x.Sum.ToString().StartsWith(lowerSearchString))
                    .OrderByDescending(x => x.Sum.ToString().StartsWith(lowerSearchString))
                    .ThenBy(x => x.Sum)
                    .ThenByDescending(x => x.CateringPoint.Name != null)
                    .ThenBy(x => x.CateringPoint.Name.ToLower().IndexOf(lowerSearchString));
            else if (isCompensationTerminology)
                orderedQuery = query
                    .Where(x => x.CateringPoint.Name.Contains(lowerSearchString) || x.OperationType == (int) OperationType.CompensationInIt)
                    .OrderByDescending(x => x.CateringPoint.Name != null)
                    .ThenBy(x => x.CateringPoint.Name.ToLower().IndexOf(lowerSearchString));
            else
                orderedQuery = query
                    .Where(x => x.CateringPoint.Name.Contains(lowerSearchString))
                    .OrderBy(x => x.CateringPoint.Name.ToLower().IndexOf(lowerSearchString));

            // Every non-exact branch shares these tie-breakers: name, then name length, then
            // newest first. After that, rows without a transaction id come first, then rows
            // without an order staff id, because false sorts before true.
            query = orderedQuery
                .ThenBy(x => x.CateringPoint.Name)
                .ThenBy(x => x.CateringPoint.Name.Length)
                .ThenByDescending(x => x.DateTimeUtc)
                .ThenBy(x => x.TransactionId != null)
                .ThenBy(x => x.OrderStaffId != null);
        }

        return query;
    }

    #endregion Private functions

    /// <summary>
    /// Rows with a null transaction id are excluded, and an empty array returns none. Tracking
    /// stays on, so the results can go straight to UpdateAsync or DeleteAsync.
    /// </summary>
    public Task<OperationsReport[]> SelectByTransactionIdAsync(long[] transactionIds)
    {
        return Context.OperationsReport
            .Where(@or => @or.TransactionId != null && transactionIds.Contains((long)@or.TransactionId))
            .ToArrayAsync();
    }

    /// <summary>
    /// Same pattern as the transaction lookup, but keyed on the nullable AlfaOrdersId.
    /// </summary>
    public Task<OperationsReport[]> SelectByAlfaOrdersIdAsync(int[] alfaOrdersIds)
    {
        return Context.OperationsReport
            .Where(@or => @or.AlfaOrdersId != null && alfaOrdersIds.Contains((int)@or.AlfaOrdersId))
            .ToArrayAsync();
    }

    /// <summary>
    /// Same pattern again, keyed on the nullable OrderStaffId.
    /// </summary>
    public Task<OperationsReport[]> SelectByOrderStaffIdAsync(int[] orderStaffIds)
    {
        return Context.OperationsReport
            .Where(@or => @or.OrderStaffId != null && orderStaffIds.Contains((int)@or.OrderStaffId))
            .ToArrayAsync();
    }

    /// <summary>
    /// Finds positive compensation credits stamped with exactly this timestamp, across all staff.
    /// </summary>
    public Task<OperationsReport[]> SelectCompensationOperationsByDateTimeAsync(DateTime compensationsDateTime)
    {
        return Context.OperationsReport
            .Where(x => x.DateTimeUtc == compensationsDateTime && x.OperationType == (int) OperationType.CompensationInIt && x.Sum > 0)
            .ToArrayAsync();
    }
    
    /// <summary>
    /// Only the date parts are compared, so any time on that day matches, but only for one staff
    /// member.
    /// </summary>
    public Task<OperationsReport[]> SelectCompensationOperationsByDateAsync(DateTime compensationsDateTime, int staffId)
    {
        return Context.OperationsReport
            .Where(x => x.StaffId == staffId && x.DateTimeUtc.Date == compensationsDateTime.Date &&
                        x.OperationType == (int) OperationType.CompensationInIt && x.Sum > 0)
            .ToArrayAsync();
    }
    
    /// <summary>
    /// Negative sums of the given operation type at the exact timestamp, which is the opposite sign
    /// to the compensation lookups above.
    /// </summary>
    public Task<OperationsReport[]> SelectResetCompensationOperationsByDateTimeAsync(DateTime compensationsDateTime, int operationType)
    {
        return Context.OperationsReport
            .Where(x => x.DateTimeUtc == compensationsDateTime && x.OperationType == operationType && x.Sum < 0)
            .ToArrayAsync();
    }
    
    #region Update functions

    /// <summary>
    /// UpdateRange marks every property of each entity as modified, which also covers entities
    /// loaded without tracking.
    /// </summary>
    public async Task UpdateAsync(IEnumerable<OperationsReport> operations)
    {
        Context.OperationsReport.UpdateRange(operations);
        await Context.SaveChangesAsync();
    }
    
    #endregion Update functions

    #region Create functions

    /// <summary>
    /// The new rows are added and saved in one call.
    /// </summary>
    public async Task CreateAsync(IEnumerable<OperationsReport> operations)
    {
        await Context.OperationsReport.AddRangeAsync(operations);
        await Context.SaveChangesAsync();
    }

    #endregion Create functions
    
    #region Delete functions

    /// <summary>
    /// All given rows are marked deleted and removed in one save.
    /// </summary>
    public async Task DeleteAsync(IEnumerable<OperationsReport> operations)
    {
        Context.OperationsReport.RemoveRange(operations);
        await Context.SaveChangesAsync();
    }

    #endregion Delete functions

}
