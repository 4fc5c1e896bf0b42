using System.Threading.Tasks;

namespace telmeRex.MSSQL
{
    /// <summary>
    /// Сохраняет то, что репозитории добавили или изменили в контексте общего DbFactory
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        private readonly DbFactory _dbFactory;

        public UnitOfWork(DbFactory dbFactory)
        {
            _dbFactory = dbFactory;
        }

        public Task<int> CommitAsync() => _dbFactory.DbContext.SaveChangesAsync();

        public int Commit() => _dbFactory.DbContext.SaveChanges();
    }
}
