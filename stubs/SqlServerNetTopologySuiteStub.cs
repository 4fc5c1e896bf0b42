// Stand-in for the package Microsoft.EntityFrameworkCore.SqlServer.NetTopologySuite, which is not served here.
// It only lets telmeRexContext's fallback UseSqlServer(..., x => x.UseNetTopologySuite()) compile: no model in this
// library has a spatial column, so it registers nothing and hands the builder back unchanged.
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Microsoft.EntityFrameworkCore;

public static class SqlServerNetTopologySuiteDbContextOptionsBuilderExtensions
{
    public static SqlServerDbContextOptionsBuilder UseNetTopologySuite(this SqlServerDbContextOptionsBuilder optionsBuilder)
    {
        return optionsBuilder;
    }
}
