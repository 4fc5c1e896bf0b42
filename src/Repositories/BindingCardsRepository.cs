/*
 * Reads a staff member's binding cards, counting a card as active only when IsDeleted is false and
 * DateDeletedUtc is unset. The sync and async first-card lookups share one private query, and
 * GetActiveCardsAsync applies the same filter but loads every match.
 */
using System.Data.SqlTypes;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.Utils;
using Task = System.Threading.Tasks.Task;

namespace telmeRex.MSSQL.Repositories;

public  class BindingCardsRepository : GenericRepository
{
    public BindingCardsRepository(DbFactory dbFactory)
        : base(dbFactory) { }

    public BindingCard GetFirstNotDeletedCard(int staffId)
    {
        return FindNotDeletedCard(staffId).FirstOrDefault();
    }

    public Task<BindingCard> FindFirstNotDeletedCardAsync(int staffId)
    {
        return FindNotDeletedCard(staffId).FirstOrDefaultAsync();
    }

    /// <summary>
    /// Returns an unexecuted query so each caller picks how it runs; no ordering is applied, so
    /// which match comes first is left to the database.
    /// </summary>
    private IQueryable<BindingCard> FindNotDeletedCard(int staffId)
    {
        return Context.BindingCard
            .Where(b => b.StaffId == staffId && b.IsDeleted == false && b.DateDeletedUtc.HasValue == false);
    }

    public Task<BindingCard[]> GetActiveCardsAsync(int staffId)
    {
        return Context.BindingCard
            .Where(b => b.StaffId == staffId && b.IsDeleted == false && b.DateDeletedUtc.HasValue == false)
            .ToArrayAsync();
    }
}
