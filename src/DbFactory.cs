using System;

namespace telmeRex.MSSQL
{
    /// <summary>
    /// Содержит отдельное подключение к БД (не разделяемое с остальным кодом) для фоновых задач и их утилит
    /// </summary>
    public class DbFactory : IDisposable
    {
        private bool _disposed;
        private Func<telmeRexMainContext> _instanceFunc;
        private telmeRexMainContext _dbContext;
        
        public telmeRexMainContext DbContext => _dbContext ?? (_dbContext = _instanceFunc.Invoke());
        
        public DbFactory(Func<telmeRexMainContext> dbContextFactory)
        {
            _instanceFunc = dbContextFactory;
        }


    public void Dispose()
        {
            if (!_disposed && _dbContext != null)
            {
                _disposed = true;
                _dbContext.Dispose();
            }
        }
    }
}
