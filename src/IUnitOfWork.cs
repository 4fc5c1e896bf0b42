/*
 * Commits pending work, in synchronous and asynchronous forms that each return an int.
 */
namespace telmeRex.MSSQL;

public interface IUnitOfWork
{
    Task<int> CommitAsync();

    int Commit();
}
