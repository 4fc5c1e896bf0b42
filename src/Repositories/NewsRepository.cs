/*
 * Reads published news with its catering point data through the shared Context. The obsolete
 * overload runs at once and returns a fixed-size array. The other overload returns an unexecuted
 * query filtered by date, news type and restaurant list, which callers can page or extend before
 * it runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;


namespace telmeRex.MSSQL.Repositories
{
    public class NewsRepository : GenericRepository
    {
        public NewsRepository(DbFactory dbFactory)
            : base(dbFactory)
        {
        }

        [Obsolete]
        public IEnumerable<News> GetNews(string username, int page, int limit, out int totalCount)
        {
            totalCount = 5;
            // Returns the five earliest-created published items with their catering point,
            // cuisines, images and only the geo regions not marked deleted.
            return Context.News.Include(n => n.CateringPoint)
                .Include(n => n.CateringPoint.CateringPoint_Cuisine)
                .Include(n => n.CateringPoint.Images)
                .Include(n => n.CateringPoint.GeoRegions.Where(gr => gr.IsDeleted == false))
                .Where(n => n.IsPublish == true)
                .OrderBy(n => n.CreatedDateUtc)
                .Take(5)
                .ToArray();
        }

        /// <summary>
        /// Type 3 is dropped when includeDelivery is false and type 2 when includeCardsAndQr is
        /// false. An empty allowedRestaurants list applies no restaurant filter, and news with no
        /// catering point always passes. For example, with the list [4, 7], items for point 4 and
        /// items with no point pass, and items for point 9 do not.
        /// </summary>
        public IQueryable<News> GetNews(DateTime from, IList<int> allowedRestaurants, bool includeDelivery = true, bool includeCardsAndQr = true)
        {
            return Context.News
                .Include(n => n.CateringPoint)
                .ThenInclude(cp => cp.Images)
                .Where(n => n.IsPublish && n.CreatedDateUtc >= from
                    && (includeDelivery || n.NewsType != 3)
                    && (includeCardsAndQr || n.NewsType != 2)
                    && (n.CateringPointId == null || !allowedRestaurants.Any() || allowedRestaurants.Any(r => r == n.CateringPointId.Value)))
                .OrderBy(n => n.CreatedDateUtc);
        }
    }
}
