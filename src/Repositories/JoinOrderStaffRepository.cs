/*
 * Order queries for joined deliveries, extending OrderStaffRepository. Two methods filter joined
 * orders in a geo region by a half-open UTC window, one on order time and one on restaurant
 * delivery time, and include their menus. Geo regions for a coordinate and a paged order listing
 * come from stored procedures with NULL-able parameters, and the listing returns a total through
 * an output parameter. Another method picks recently committed orders at a catering point that
 * still have no restaurant payment.
 */
using telmeRex.MSSQL.Models;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace telmeRex.MSSQL.Repositories
{
    public class JoinOrderStaffRepository : OrderStaffRepository
    {
        public JoinOrderStaffRepository(DbFactory dbFactory)
            : base(dbFactory)
        {
        }

        /// <summary>
        /// Inputs pass through ToUniversalTime, so Utc values stay as they are and Unspecified ones
        /// are treated as local. The window includes orderTimeUtcFrom and excludes orderTimeUtcTo.
        /// A null or empty address turns off the address filter. The query is returned unexecuted,
        /// so it runs each time it is enumerated.
        /// </summary>
        public IEnumerable<JoinDeliveryOrderStaff> GetJoinOrdersByGeoRegion(int geoRegionId, DateTime orderTimeUtcFrom, DateTime orderTimeUtcTo, string deliveryAddress)
        {
            DateTime beginTime = orderTimeUtcFrom.ToUniversalTime();
            DateTime endTime = orderTimeUtcTo.ToUniversalTime();

            return Context.Set<JoinDeliveryOrderStaff>()
                .Include(o => o.OrderStaffMenus)
                .Where(o => !o.IsDeleted
                    && o.GeoRegionId == geoRegionId
                    && o.OrderTimeUtc >= beginTime
                    && o.OrderTimeUtc < endTime
                    && (string.IsNullOrEmpty(deliveryAddress) || o.DeliveryAddress == deliveryAddress)
                    && !o.SendToRestaurantImmediately // не брать в расчет заказы для которых отправка в ресторан в ручную
                );
        }

        /// <summary>
        /// Same half-open window, here applied to RestaurantDeliveryDateTimeUtc. All is true for an
        /// order with no status history, so such orders are kept.
        /// </summary>
        public IEnumerable<JoinDeliveryOrderStaff> GetJoinOrdersByGeoRegionAndRestaurantDateSend(int geoRegionId, DateTime restaurantOrderSendTimeUtcFrom, DateTime restaurantOrderSendTimeUtcTo)
        {
            DateTime beginTime = restaurantOrderSendTimeUtcFrom.ToUniversalTime();
            DateTime endTime = restaurantOrderSendTimeUtcTo.ToUniversalTime();

            return Context.Set<JoinDeliveryOrderStaff>()
                .Include(o => o.OrderStaffMenus)
                .Where(o => !o.IsDeleted
                    && o.GeoRegionId == geoRegionId
                    && o.RestaurantDeliveryDateTimeUtc >= beginTime
                    && o.RestaurantDeliveryDateTimeUtc < endTime
                    && o.OrderStaffStatusHistories.All(osh => osh.StatusId != 12) // не брать в расчет заказы для которых СПЕЦЗАКАЗ
                );
        }

        /// <summary>
        /// Coordinates are sent as NVarChar strings. Null coordinates or a null cateringPointId
        /// reach the procedure as NULL. ToList runs the procedure immediately.
        /// </summary>
        public IEnumerable<GeoRegion> GetJoinGeoRegionsByLatLng(string lat, string lng, int? cateringPointId = null)
        {
            SqlParameter latParam = new SqlParameter("Lat", SqlDbType.NVarChar) { Value = lat ?? (object)DBNull.Value };
            SqlParameter lngParam = new SqlParameter("Lng", SqlDbType.NVarChar) { Value = lng ?? (object)DBNull.Value };
            SqlParameter cateringPointIdParam = new SqlParameter("CateringPointId", SqlDbType.Int) { Value = cateringPointId ?? (object)DBNull.Value };
            
            return Context.GetGeoRegionByPoint.FromSqlRaw("EXECUTE [dbo].[GetCateringPointByGeoRegion] @Lat, @Lng, @CateringPointId",
               latParam, lngParam, cateringPointIdParam).ToList();
        }

        /// <summary>
        /// Uses a 15-minute half-open window ending at dateTimeUtcNow, which is used as given
        /// without conversion. For example, 12:00 selects orders committed from 11:45 up to but not
        /// including 12:00. Orders also need a restaurant order id and no restaurant payment time.
        /// </summary>
        public IEnumerable<OrderStaff> GetJoinOrdersToPay(DateTime dateTimeUtcNow, int cateringPointId)
        {
            DateTime dateTimeUtcFrom = dateTimeUtcNow.AddMinutes(-15);

            return Context.OrderStaff.Include(o => o.OrderStaffMenus)
                .Where(o => !o.IsDeleted
                       && o.CateringPointId == cateringPointId
                       && o.CommittedUtc >= dateTimeUtcFrom
                       && o.CommittedUtc < dateTimeUtcNow
                       && o.RestaurantOrderId != null
                       && o.StatusId != 11 /* отмена */
                       && o.RestaurantPaymentDateTimeUtc == null);
        }

        /// <summary>
        /// A null page or pageSize is sent as NULL. cateringPointIds travels as one Text value.
        /// totalCount is read from the output parameter only after ToList has consumed the
        /// procedure's rows.
        /// </summary>
        public IEnumerable<GetJoinDeliveryOrdersInPeriodResult> GetJoinDeliveryOrdersInPeriod(string username, string userRole
            , DateTime dateFromUtc, DateTime dateToUtc, string cateringPointIds, int? page, int? pageSize, out int totalCount)
        {
            SqlParameter pageParam = new SqlParameter("page", SqlDbType.Int) { Value = page ?? (object)DBNull.Value };
            SqlParameter pageSizeParam = new SqlParameter("pageSize", SqlDbType.Int) { Value = pageSize ?? (object)DBNull.Value };
            SqlParameter dateFromUtcParam = new SqlParameter("dateFromUtc", dateFromUtc);
            SqlParameter dateToUtcParam = new SqlParameter("dateToUtc", dateToUtc);
            SqlParameter cateringPointIdsParam = new SqlParameter("cateringPointIds", SqlDbType.Text) { Value = cateringPointIds ?? (object)DBNull.Value };
            SqlParameter usernameParam = new SqlParameter("username", username);
            SqlParameter userRoleParam = new SqlParameter("userRole", userRole);
            SqlParameter totalCountParam = new SqlParameter()
            {
                ParameterName = "totalCount",
                DbType = DbType.Int32,
                Direction = ParameterDirection.Output
            };

            var joinDeliveryOrders = Context.GetJoinDeliveryOrdersInPeriod
                .FromSqlRaw("EXECUTE [dbo].[GetJoinDeliveryOrdersInPeriod] @page, @pageSize, @dateFromUtc, @dateToUtc, @cateringPointIds, @username, @userRole, @totalCount OUT",
                    pageParam, pageSizeParam, dateFromUtcParam, dateToUtcParam, cateringPointIdsParam, usernameParam, userRoleParam, totalCountParam)
                .ToList();

            // If the procedure leaves the output NULL, Value is DBNull and this cast throws.
            totalCount = (int)totalCountParam.Value;

            return joinDeliveryOrders;
        }
    }
}
