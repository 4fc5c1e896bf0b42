/*
 * Holds one page of a query result as a list that also knows its page number, page size and total
 * row count. CreateAsync runs two queries on the same source: a full count first, then a skip/take
 * fetch through SkipTake.
 */
using Microsoft.EntityFrameworkCore;

namespace telmeRex.MSSQL.Helpers;

/// <summary> Страница результатов запроса (страницы с 1) </summary>
public class PagedList<T> : List<T>
{
    public int Page { get; }

    public int PageSize { get; }

    public int TotalCount { get; }

    /// <summary>
    /// Ceiling division: 45 rows with PageSize 20 give (45 + 19) / 20 = 3 pages. A size of 0 yields
    /// 0 instead of dividing by zero.
    /// </summary>
    public int TotalPages => PageSize == 0 ? 0 : (TotalCount + PageSize - 1) / PageSize;

    private PagedList(List<T> items, int totalCount, int page, int pageSize) : base(items)
    {
        TotalCount = totalCount;
        Page = page;
        PageSize = pageSize;
    }

    public static async Task<PagedList<T>> CreateAsync(IQueryable<T> source, int page, int limit)
    {
        var totalCount = await source.CountAsync();
        var items = await source.SkipTake(page, limit).ToListAsync();
        return new PagedList<T>(items, totalCount, page, limit);
    }
}

public static class QueryableExtensions
{
    /// <summary> Страница page (с 1) размером batchSize </summary>
    public static IQueryable<T> SkipTake<T>(this IQueryable<T> source, int page, int batchSize)
    {
        // Pages start at 1, so page 3 of size 20 skips 40 rows.
        return source.Skip((page - 1) * batchSize).Take(batchSize);
    }
}
