/*
 * Factory hands out contexts that carry one instance of this interceptor. Connection opening is
 * suppressed, and each reader or non-query command throws Captured with its command text, which
 * SqlOf returns as the exception Message. Execution stops at the first command, so SqlOf only ever
 * sees the first statement a call issues.
 */
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace telmeRex.MSSQL.Tests;

/// <summary>
/// telmeRexContext on the SqlServer provider with no server: the connection is never opened and the first command
/// is stopped before it runs, so a repository call can be translated and its SQL read.
/// </summary>
public sealed class SqlServerQuery : DbCommandInterceptor, IDbConnectionInterceptor
{
    /// <summary>
    /// The command text travels as the exception Message. Throwing stops the provider before it
    /// tries to execute anything.
    /// </summary>
    public sealed class Captured(string sql) : Exception(sql);

    public static DbFactory Factory() => new(() => new telmeRexContext(new DbContextOptionsBuilder<telmeRexContext>()
        .UseSqlServer("Server=nowhere;Database=telmeRex").AddInterceptors(new SqlServerQuery()).Options));

    /// <summary>
    /// Assert.ThrowsAsync fails the test if the call finishes without issuing a command or throws a
    /// different exception type.
    /// </summary>
    public static async Task<string> SqlOf(Func<Task> call) => (await Xunit.Assert.ThrowsAsync<Captured>(call)).Message;

    /// <summary>
    /// Suppressing the open, here and in the synchronous version below, means the unreachable
    /// server named in the connection string is never contacted.
    /// </summary>
    public ValueTask<InterceptionResult> ConnectionOpeningAsync(DbConnection connection, ConnectionEventData eventData,
        InterceptionResult result, CancellationToken cancellationToken = default) => ValueTask.FromResult(InterceptionResult.Suppress());

    public InterceptionResult ConnectionOpening(DbConnection connection, ConnectionEventData eventData, InterceptionResult result)
        => InterceptionResult.Suppress();

    public override ValueTask<InterceptionResult<DbDataReader>> ReaderExecutingAsync(DbCommand command, CommandEventData eventData,
        InterceptionResult<DbDataReader> result, CancellationToken cancellationToken = default) => throw new Captured(command.CommandText);

    public override InterceptionResult<int> NonQueryExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<int> result)
        => throw new Captured(command.CommandText);

    public override InterceptionResult<DbDataReader> ReaderExecuting(DbCommand command, CommandEventData eventData,
        InterceptionResult<DbDataReader> result) => throw new Captured(command.CommandText);
}
