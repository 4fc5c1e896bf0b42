using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL;

/// <summary>
/// Result sets of the stored procedures and functions of the SQL Server database (keyless, read with FromSqlRaw),
/// and the SQL functions called inside LINQ queries (mapped in OnModelCreating).
/// </summary>
public partial class telmeRexContext
{
    public virtual DbSet<GetAlfaOrderDebtsResult> GetAlfaOrderDebts { get; set; }

    public virtual DbSet<GetRestaurantsListResult> GetRestaurantsList { get; set; }

    public virtual DbSet<GetChargesReportResult> GetChargesReport { get; set; }

    public virtual DbSet<GetUsedCompensationInPeriodResult> GetUsedCompensationInPeriod { get; set; }

    public virtual DbSet<GetTransactionsFor1CResult> GetTransactionsFor1C { get; set; }

    public virtual DbSet<GetJoinDeliveryOrdersInPeriodResult> GetJoinDeliveryOrdersInPeriod { get; set; }

    public virtual DbSet<GetNotificationsForUserResult> GetNotificationsForUser { get; set; }

    public virtual DbSet<GetTransactionsForStaffResult> GetTransactionsForStaff { get; set; }

    public virtual DbSet<AccessibleArea> GetAccessibleAreaAncestor { get; set; }

    public virtual DbSet<AccessibleArea> GetAccessibleAreaAncestorByUser { get; set; }

    /// <summary> SQL function dbo.IsCateringPointAllowedForUser: may the user see the catering point with this product </summary>
    public static bool IsCateringPointAllowedForUser(int cateringPointId, string username, short productId)
        => throw new NotSupportedException("Runs only in SQL Server queries");

    /// <summary> SQL table-valued function dbo.GetRatingAverage: rating count and average of a catering point </summary>
    public static IQueryable<RatingResult> GetRatingAverage(int cateringPointId)
        => throw new NotSupportedException("Runs only in SQL Server queries");
}
