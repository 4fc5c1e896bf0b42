/*
 * Reads catering points (restaurants) and their lookup data through the EF Core Context from the
 * GenericRepository base, and writes one kind of data: user ratings. Most queries share one
 * visibility filter: status Opened, not hidden, and often a link to the B2C accessible area, a
 * user access check, a type, coordinates and an active QR or card payment flag. The public
 * GetNewRestaurants sits on a private overload and falls back to an unbounded search when a time
 * window gives too few results. GetRestaurantsList runs a stored procedure instead of LINQ.
 * SaveRating commits at once through SaveChanges.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Dtos.Restaurants;
using telmeRex.MSSQL.Interfaces;
using telmeRex.MSSQL.Models;
using telmeRex.Shared.Enums;
using telmeRex.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace telmeRex.MSSQL.Repositories
{
    /// <summary>
    /// Holds no state of its own. Every member queries through the Context inherited from
    /// GenericRepository, which is built from the DbFactory passed to the constructor.
    /// </summary>
    public class CateringPointCoreRepository : GenericRepository, ICateringPointCoreRepository
    {
        public CateringPointCoreRepository(DbFactory dbFactory)
            : base(dbFactory)
        {
        }

        /// <summary>
        /// Returns null when no row has this id. The entity is tracked, with its Client loaded
        /// eagerly, so edits to it can be saved later through the same Context.
        /// </summary>
        public CateringPoint GetCateringPointById(int id)
        {
            return Context.CateringPoint
                .Include(c => c.Client).FirstOrDefault(c => c.Id == id);
        }
        
        /// <summary>
        /// Client-specific settings take priority over the catering point's own values. They apply
        /// only when clientId is given and a matching row is not soft-deleted. In that case they
        /// win even if their CommitTime is null. Example: clientId null skips the lookup, and a
        /// missing catering point then yields (1, null).
        /// </summary>
        public (int finishDays, TimeSpan? finishTime) GetCommitSettings(int? clientId, int cateringPointId)
        {
            var settings = clientId.HasValue ?
                Context.CateringPoint_SpecialClientSettings.FirstOrDefault(ct => ct.ClientId == clientId && ct.CateringPointId == cateringPointId && !ct.IsDeleted) :
                null;

            if (settings != null)
            {
                return (settings.CommitDays, settings.CommitTime);
            }
            else
            {
                var cp = Context.CateringPoint.FirstOrDefault(cp => cp.Id == cateringPointId);
                // One day is the default when no catering point matches or its commit-days value
                // is null. The finish time then stays null.
                return (cp?.DeliveryCommitDays ?? 1, cp?.DeliveryOrderCommitTime);
            }
        }

        /// <summary>
        /// Example with minimum 5: if the window from fromUtc finds 3 entries, the window is
        /// dropped and the 5 most recently published entries overall are returned. If it finds 7,
        /// all 7 are returned. If it finds none, the empty result is returned with no fallback.
        /// </summary>
        public IEnumerable<CateringPoint_Product> GetNewRestaurants(DateTime fromUtc, int cityId, List<short> clientAllowedProducts, int minimum)
        {
            // ToArray runs the windowed query once, so Length does not enumerate it again.
            var cps = GetNewRestaurants(cityId, clientAllowedProducts, fromUtc).ToArray();
            return cps.Length == 0 || cps.Length >= minimum ? cps : GetNewRestaurants(cityId, clientAllowedProducts).Take(minimum);
        }

        /// <summary>
        /// Filtering, sorting and paging are done by the stored procedure. totalCount comes from
        /// the TotalRowsCount column of the first returned row, so it is 0 when the page is empty.
        /// </summary>
        public IEnumerable<GetRestaurantsListResult> GetRestaurantsList(string username, int page, int limit, string name, int? sortType, double? latitude, double? longitude, bool? loyalty, bool? menuDiscount, bool? specialOffers,
            bool? lunchNow, bool? gifts, IEnumerable<int> cuisineTypes, bool? isReadyToConnect, bool qrPayment, bool cardPayment, out long totalCount)
        {
            // An out parameter must be assigned on every path, including when the query throws
            // before the final assignment.
            totalCount = 0;

            var pPage = new SqlParameter("page", page);
            var pLimit = new SqlParameter("limit", limit);
            var pUsername = new SqlParameter("username", username);
            // A null filter is sent as DBNull so the procedure receives SQL NULL. A SqlParameter
            // whose Value is plain null is not sent at all.
            var pName = new SqlParameter("name", SqlDbType.NVarChar) { Value = (object)name ?? DBNull.Value };
            var pSortType = new SqlParameter("sortType", SqlDbType.Int) { Value = (object)sortType ?? DBNull.Value };
            var pLatitude = new SqlParameter("latitude", SqlDbType.Float) { Value = (object)latitude ?? DBNull.Value };
            var pLongitude = new SqlParameter("longitude", SqlDbType.Float) { Value = (object)longitude ?? DBNull.Value };
            var pLoyalty = new SqlParameter("loyalty", SqlDbType.Bit) { Value = (object)loyalty ?? DBNull.Value };
            var pMenuDiscount = new SqlParameter("menuDiscount", SqlDbType.Bit) { Value = (object)menuDiscount ?? DBNull.Value };
            var pSpecialOffers = new SqlParameter("specialOffers", SqlDbType.Bit) { Value = (object)specialOffers ?? DBNull.Value };
            var pLunchNow = new SqlParameter("lunchNow", SqlDbType.Bit) { Value = (object)lunchNow ?? DBNull.Value };
            var pGifts = new SqlParameter("gifts", SqlDbType.Bit) { Value = (object)gifts ?? DBNull.Value };
            // Cuisine ids are sent as one comma-separated string: [3, 7] becomes "3,7". An empty
            // list becomes an empty string, not NULL.
            var pCuisineTypes = new SqlParameter("cuisineTypes", SqlDbType.NVarChar) { Value = cuisineTypes != null ? string.Join(",", cuisineTypes) : DBNull.Value };
            var pIsReadyToConnect = new SqlParameter("isReadyToConnect", SqlDbType.Bit) { Value = (object)isReadyToConnect ?? DBNull.Value };
            var pQrPayment = new SqlParameter("qrPayment", qrPayment);
            var pCardPayment = new SqlParameter("cardPayment", cardPayment);

            // The EXECUTE list is positional and must match the procedure's parameter order. Here
            // latitude and longitude come before sortType, unlike the order the parameters were
            // built in.
            var result = Context.GetRestaurantsList.FromSqlRaw(
                "EXECUTE [dbo].[GetRestaurantsList] @page, @limit, @username, @name, @latitude, @longitude, @sortType, @loyalty" +
                ", @menuDiscount, @specialOffers, @lunchNow, @gifts, @cuisineTypes, @isReadyToConnect, @qrPayment, @cardPayment",
                pPage, pLimit, pUsername, pName, pLatitude, pLongitude, pSortType, pLoyalty, pMenuDiscount, pSpecialOffers, pLunchNow, pGifts,
                pCuisineTypes, pIsReadyToConnect, pQrPayment, pCardPayment)
                .ToList();

            // The total is read from the first row only; every row is taken to carry the same
            // total.
            totalCount = result.FirstOrDefault()?.TotalRowsCount ?? 0;
            return result;
        }

        /// <summary>
        /// Finds the user by a case-insensitive name match and needs that user to have a StaffId.
        /// SingleOrDefault throws if more than one user matches. The restaurant is checked first,
        /// so a missing restaurant is reported even when the user is also invalid. Each call adds a
        /// new rating row, and the rating value is not range-checked here.
        /// </summary>
        public void SaveRating(string username, int cateringPointId, short rating)
        {
            var user = Context.User.SingleOrDefault(u => u.Name.ToLower().Equals(username.ToLower()));
            var cp = Context.CateringPoint.FirstOrDefault(t => t.Id == cateringPointId);

            if (cp == null)
                throw new ResultNullParameterException("Restaurant not found");

            if (user?.StaffId == null)
                throw new UserNullParameterException("Current user has no staff dependency");

            // The timestamp is the current UTC time. GetRestaurantListResult loads only ratings
            // stamped at or before now.
            Context.Add(new CateringPoint_Rating()
            {
                CateringPointId = cp.Id,
                StaffId = user.StaffId.Value,
                Value = rating,
                DateTimeUtc = DateTime.UtcNow
            });

            // Commits right away, together with any other pending changes tracked by this Context.
            Context.SaveChanges();
        }

        public IEnumerable<DicCateringPointType> GetTypes()
        {
            // ToArray runs the query before returning, so callers get a loaded dictionary, not a
            // deferred query.
            return Context.DicCateringPointType.ToArray();
        }

        public IEnumerable<DicSpecialOfferType> GetSpecialOffersTypes()
        {
            return Context.DicSpecialOfferType.ToArray();
        }

        public IEnumerable<DicCuisine> GetCuisines()
        {
            return Context.DicCuisine.ToArray();
        }

        public CateringPoint GetRestaurantListResult(int id)
        {
            // Uses filtered includes. Ratings are loaded newest first with future-dated rows left
            // out. Special offers and schedules leave out soft-deleted rows, and each offer
            // carries its type navigation. Returns null unless the point is Opened and not hidden.
            return Context.CateringPoint
                .Include(x => x.Type)
                .Include(x => x.CateringPoint_ImageStore)
                .Include(x => x.CateringPoint_Rating.OrderByDescending(r => r.DateTimeUtc).Where(r => r.DateTimeUtc <= DateTime.UtcNow))
                .Include(x => x.CateringPoint_SpecialOffers.Where(sp => !sp.IsDeleted)).ThenInclude(x => x.TypeNavigation)
                .Include(x => x.LoyaltyRules)
                .Include(x => x.CateringPoint_Schedule.Where(s => !s.IsDeleted))
                .FirstOrDefault(x => x.Id == id && x.Status == (short)RestaurantStatus.Opened && !x.IsHidden);
        }

        public async Task<RestaurantDetails> GetRestaurantDetailsAsync(int id, string domain, DateTime staffLocalTime,
            bool chargeOnWeekends, bool isMultiCompensation, PeriodModel[] multiCompensation)
        {
            // Read-only query with no change tracking. Unlike GetRestaurantListResult, the
            // includes here are unfiltered, so soft-deleted schedules and offers are loaded too.
            // The query is still deferred until FirstOrDefaultAsync runs the projection.
            var result = Context.CateringPoint
                .AsNoTracking()
                .Include(x => x.Client)
                .Include(x => x.Type)
                .Include(x => x.CateringPoint_ImageStore)
                .Include(x => x.CateringPoint_Schedule)
                .Include(x => x.CateringPoint_SpecialOffers)
                .Include(cp => cp.CateringPoint_Rating)
                .Include(x => x.CateringPoint_Cuisine).ThenInclude(x => x.Cuisine)
                .Where(x => x.Id == id && x.Status == (short)RestaurantStatus.Opened && !x.IsHidden);

            return await result.ToRestaurantDetails(domain, staffLocalTime, chargeOnWeekends, isMultiCompensation, multiCompensation)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Each product row counts only when its matching feature flag is on. CustomerActions needs
        /// QR payment and ignores IsEnabled. Menu, JoinDelivery and TakeAway need their own flag
        /// plus IsEnabled. The product type must also be in clientAllowedProducts, and the point
        /// must be published, Opened and not hidden in the given city.
        /// </summary>
        private IOrderedEnumerable<CateringPoint_Product> GetNewRestaurants(int cityId, List<short> clientAllowedProducts,
            DateTime? fromUtc = null)
        {
            var q = Context.CateringPoint_Product
                .Include(cpp => cpp.CateringPoint)
                .ThenInclude(c => c.CateringPoint_Cuisine)
                .ThenInclude(c => c.Cuisine)
                .Include(cpp => cpp.CateringPoint).ThenInclude(c => c.CateringPoint_TakeAway)
                .Where(cpp => cpp.CateringPoint.CityId == cityId
                              && cpp.CateringPoint.Status == (int)RestaurantStatus.Opened
                              && cpp.CateringPoint.PublishedDateUtc != null
                              && !cpp.CateringPoint.IsHidden
                              && ((cpp.CateringPoint.IsQrPaymentActive && cpp.ProductTypeId == (short)DishType.CustomerActions)
                                  || (cpp.CateringPoint.IsCardTelmeRexActive && cpp.ProductTypeId == (short)DishType.Menu && cpp.IsEnabled)
                                  || (cpp.CateringPoint.IsJoinDeliveryActive && cpp.ProductTypeId == (short)DishType.JoinDelivery && cpp.IsEnabled)
                                  || (cpp.CateringPoint.IsTakeAwayActive && cpp.ProductTypeId == (short)DishType.TakeAway && cpp.IsEnabled))
                              && clientAllowedProducts.Contains(cpp.ProductTypeId));

            // With no fromUtc, every published point is eligible. The public caller uses that as
            // the fallback.
            if (fromUtc != null)
                q = q.Where(cpp => cpp.CateringPoint.PublishedDateUtc >= fromUtc);

            // Grouping runs in memory after AsEnumerable. The key is name, address and product
            // type, with CustomerActions merged into Menu. Example: a point with both a QR
            // CustomerActions row and a Menu row appears once. The group's first row is kept, then
            // results are sorted newest published first.
            return q.AsEnumerable().GroupBy(ccp => (ccp.CateringPoint.Name, ccp.CateringPoint.Address, (ccp.ProductTypeId == (short)DishType.CustomerActions ? (int)DishType.Menu : ccp.ProductTypeId)))
                .Select(cpp => cpp.First())
                .OrderByDescending(cp => cp.CateringPoint.PublishedDateUtc);
        }

        public async Task<RestaurantListDto[]> GetRestaurantsListV3Async(string username, double? latitude, double? longitude, bool needCountTransactions, DateTime staffLocalTime, string domain)
        {
            // Applies the shared list filter. The user must pass IsCateringPointAllowedForUser for
            // the Card product, and the point needs a type, both coordinates, QR or card payment,
            // and a B2C accessible-area link. Unlike GetNewRestaurants, there is no city or
            // product-row filter.
            var query = Context.CateringPoint
                    .AsNoTracking()
                    .Include(x => x.Type)
                    .Include(x => x.CateringPoint_Schedule)
                    .Include(x => x.CateringPoint_Tag)
                    .Include(x => x.CateringPoint_SpecialOffers)
                    .Include(x => x.CateringPoint_Cuisine).ThenInclude(x => x.Cuisine)
                    .Where(x => x.Status == (short)RestaurantStatus.Opened
                        && !x.IsHidden
                        && telmeRexContext.IsCateringPointAllowedForUser(x.Id, username, (short)AccessibleAreaProductId.Card)
                        && x.TypeId.HasValue
                        && x.Lat.HasValue
                        && x.Lng.HasValue
                        && (x.IsQrPaymentActive || x.IsCardTelmeRexActive)
                        && Context.AccessibleArea_CateringPoint
                            .Any(aacp => aacp.CateringPointId == x.Id && aacp.AccessibleAreaId == (short)AccessibleAreaId.B2C));

            // Coordinates, the transaction-count switch, local time and domain are all passed to
            // the DTO projection, which runs in one async query.
            return await query.ToRestaurantListDto(latitude, longitude, needCountTransactions, staffLocalTime, domain).ToArrayAsync();
        }

        /// <summary>
        /// Returns only cuisines used by at least one point that passes the same filter as
        /// GetRestaurantsListV3Async. Both conditions need to stay in step, or the cuisine filter
        /// will offer cuisines with no listed restaurant.
        /// </summary>
        public async Task<IEnumerable<CuisineModel>> GetAvailableCuisinesAsync(string username, string domain) =>
            await Context.DicCuisine
                .AsNoTracking()
                .Where(x => x.CateringPoint_Cuisine.Any(c => c.CateringPoint.Status 
                    == (int)RestaurantStatus.Opened 
                        && !c.CateringPoint.IsHidden 
                        && telmeRexContext.IsCateringPointAllowedForUser(c.CateringPoint.Id, username, (short)AccessibleAreaProductId.Card)
                        && c.CateringPoint.TypeId.HasValue
                        && c.CateringPoint.Lat.HasValue
                        && c.CateringPoint.Lng.HasValue
                        && (c.CateringPoint.IsQrPaymentActive 
                            || c.CateringPoint.IsCardTelmeRexActive)
                        && Context.AccessibleArea_CateringPoint
                            .Any(aacp => aacp.CateringPointId == c.CateringPoint.Id 
                                && aacp.AccessibleAreaId == (short)AccessibleAreaId.B2C)))
                .ToCuisineModel(domain)
                .ToArrayAsync();

        public async Task<RestaurantCityDto[]> SelectRestaurantCitiesAsync()
        {
            // Uses the same per-product flag rules as GetNewRestaurants, but with no user, client
            // or city restriction. It loads only city id, city name and product type per row.
            var products = await Context.CateringPoint_Product
                .AsNoTracking()
                .Where(cpp => ((cpp.CateringPoint.IsQrPaymentActive && cpp.ProductTypeId == (short)DishType.CustomerActions)
                        || (cpp.CateringPoint.IsCardTelmeRexActive && cpp.ProductTypeId == (short)DishType.Menu && cpp.IsEnabled)
                        || (cpp.CateringPoint.IsJoinDeliveryActive && cpp.ProductTypeId == (short)DishType.JoinDelivery && cpp.IsEnabled)
                        || (cpp.CateringPoint.IsTakeAwayActive && cpp.ProductTypeId == (short)DishType.TakeAway && cpp.IsEnabled))
                    && cpp.CateringPoint.Status == (short)RestaurantStatus.Opened
                    && !cpp.CateringPoint.IsHidden
                    && cpp.CateringPoint.PublishedDateUtc != null
                    && Context.AccessibleArea_CateringPoint
                        .Any(aacp => aacp.CateringPointId == cpp.CateringPointId && aacp.AccessibleAreaId == (short)AccessibleAreaId.B2C))
                .Select(cpp => new { cpp.CateringPoint.City.Id, cpp.CateringPoint.City.Name, cpp.ProductTypeId })
                .ToArrayAsync();

            // Grouped in memory by city. Each city lists its distinct product types.
            // CustomerActions is not merged into Menu here; it is cast directly to
            // CateringPointProductType.
            return products
                .GroupBy(p => (p.Id, p.Name))
                .Select(g => new RestaurantCityDto
                {
                    CityId = g.Key.Id,
                    CityName = g.Key.Name,
                    AllowedProductType = g.Select(p => (CateringPointProductType)p.ProductTypeId).Distinct().ToArray()
                })
                .ToArray();
        }

        /// <summary>
        /// Returns 0, the default int, when no catering point has this NewGuidId.
        /// </summary>
        public async Task<int> GetOldIdAsync(Guid newGuidId) => await Context.CateringPoint
            .AsNoTracking()
            .Where(x => x.NewGuidId == newGuidId)
            .Select(x => x.Id)
            .FirstOrDefaultAsync();

        /// <summary>
        /// Works out which offer filters have data among the points visible to this user, using the
        /// same visibility rules as the V3 list. A point is loaded only if it has lunch hours, a
        /// positive lunch price or a non-deleted offer. Only its lunch fields and non-deleted
        /// offers are projected, and the flags are then computed in memory.
        /// </summary>
        public async Task<SpecialOfferFilters> GetSpecialOfferFiltersAsync(string username)
        {
            var result = await Context.CateringPoint
                    .AsNoTracking()
                    .Include(x => x.CateringPoint_SpecialOffers)
                    .Where(x => x.Status == (int)RestaurantStatus.Opened
                        && Context.AccessibleArea_CateringPoint
                            .Any(aacp => aacp.CateringPointId == x.Id && aacp.AccessibleAreaId == (short)AccessibleAreaId.B2C)
                        && !x.IsHidden
                        && telmeRexContext.IsCateringPointAllowedForUser(x.Id, username, (short)AccessibleAreaProductId.Card)
                        && (x.IsQrPaymentActive || x.IsCardTelmeRexActive)
                        && x.TypeId.HasValue
                        && x.Lat.HasValue
                        && x.Lng.HasValue
                        && (x.LunchTimeFrom.HasValue
                            || x.LunchTimeTo.HasValue
                            || (x.MinLunchPrice.HasValue && x.MinLunchPrice > 0)
                            || (x.MaxLunchPrice.HasValue && x.MaxLunchPrice > 0)
                            || x.CateringPoint_SpecialOffers.Any(o => !o.IsDeleted)))
                    .Select(x => new
                    {
                        x.LunchTimeFrom,
                        x.LunchTimeTo,
                        x.MinLunchPrice,
                        x.MaxLunchPrice,
                        SpecialOffers = x.CateringPoint_SpecialOffers.Where(o => !o.IsDeleted).Select(o => new
                        {
                            o.Type,
                            o.Description
                        })
                    })
                    .ToArrayAsync();
                    
                    // BusinessLunch is true if any point has a lunch time or a positive lunch
                    // price. The offer flags need an offer with a non-empty description. Loyalty
                    // offers count toward SpecialOffers. Example: a single Gifts offer with an
                    // empty description leaves Gifts false.
                    return new SpecialOfferFilters
                    {
                        BusinessLunch = result.Any(x => x.LunchTimeFrom != null || x.LunchTimeTo != null || (x.MinLunchPrice != null && x.MinLunchPrice > 0) || (x.MaxLunchPrice != null && x.MaxLunchPrice > 0)),
                        MenuDiscount = result.Any(x => x.SpecialOffers.Any(o => o.Type == (int)DicSpecialOfferTypes.MenuDiscount && !string.IsNullOrEmpty(o.Description))),
                        Gifts = result.Any(x => x.SpecialOffers.Any(o => o.Type == (int)DicSpecialOfferTypes.Gifts && !string.IsNullOrEmpty(o.Description))),
                        SpecialOffers = result.Any(x => x.SpecialOffers.Any(o =>
                            (o.Type == (int)DicSpecialOfferTypes.SpecialOffers || o.Type == (int)DicSpecialOfferTypes.Loyalty)
                                && !string.IsNullOrEmpty(o.Description)))
                    };
        }
    }
}
