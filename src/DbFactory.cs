using System;

namespace telmeRex.MSSQL
{
    /// <summary>
    /// Содержит отдельное подключение к БД (не разделяемое с остальным кодом) для фоновых задач и их утилит
    /// </summary>
    public class DbFactory : IDisposable
    {
        private bool _disposed;
        private Func<telmeRexContext> _instanceFunc;
        private telmeRexContext _dbContext;
        
        /// <summary>
        /// Created on first access; an unused factory never builds a context.
        /// </summary>
        public telmeRexContext DbContext => _dbContext ?? (_dbContext = _instanceFunc.Invoke());
        
        public DbFactory(Func<telmeRexContext> dbContextFactory)
        {
            _instanceFunc = dbContextFactory;
        }


    public void Dispose()
        {
            // Repeat calls do nothing, and an unbuilt context is not created here.
            if (!_disposed && _dbContext != null)
            {
                _disposed = true;
                _dbContext.Dispose();
            }
        }
    }
}
