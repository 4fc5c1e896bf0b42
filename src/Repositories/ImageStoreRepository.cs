/*
 * Looks up one stored image by its Guid and type through the shared Context, and returns null when
 * no row matches both.
 */
using System;
using System.Linq;
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Repositories
{
    public class ImageStoreRepository : GenericRepository
    {
        public ImageStoreRepository(DbFactory dbFactory) : base(dbFactory)
        {
        }

        public ImageStore Get(Guid guid, short type)
        {
            return Context.ImageStore.FirstOrDefault(imageStore => imageStore.Id.Equals(guid) && imageStore.Type == type);
        }
    }
}
