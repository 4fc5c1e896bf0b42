/*
 * Queries staff orders through the Context inherited from GenericRepository, and exposes the order
 * table and its three derived order sets. Lookup methods filter by id, group, closed-order id,
 * staff, catering point and time window, and some eager-load menus, staff, clients and catering
 * points. IsCanceled decides whether an uncommitted order has passed its commit deadline. For
 * ordinary orders it calls IsLateToOrder, which walks back from the order date past excluded
 * weekdays and calendar days off. Methods that return unmaterialized queries run them only when
 * enumerated, so the context must still be alive then. The paging and counting methods share one
 * ordered query.
 */
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Helpers;
using telmeRex.MSSQL.Interfaces;
using telmeRex.MSSQL.Models;
using telmeRex.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace telmeRex.MSSQL.Repositories
{
    public class OrderStaffRepository : GenericRepository, Interfaces.IOrderStaffRepository
    {
        private readonly DbFactory _dbFactory;

        public OrderStaffRepository(DbFactory dbFactory) : base(dbFactory)
        {
            _dbFactory = dbFactory;
        }

        public DbSet<MSSQL.Models.OrderStaff> OrderStaff => Context.OrderStaff;

        public DbSet<JoinDeliveryOrderStaff> JoinDeliveryOrderStaff => Context.Set<JoinDeliveryOrderStaff>();

        public DbSet<TakeAwayOrderStaff> TakeAwayOrderStaff => Context.Set<TakeAwayOrderStaff>();

        public DbSet<RegularOrderStaff> RegularOrderStaff => Context.Set<RegularOrderStaff>();

        /// <summary>
        /// PropertyValues.ToObject builds a new detached instance from the tracked entry's current
        /// scalar values, so edits to the result do not reach the tracked entity.
        /// </summary>
        public MSSQL.Models.OrderStaff GetEntryOrderStaff(MSSQL.Models.OrderStaff order)
        {
         return   (MSSQL.Models.OrderStaff)Context.Entry<MSSQL.Models.OrderStaff>(order).CurrentValues.ToObject();
        }

        public MSSQL.Models.OrderStaff GetOrderById(int orderId)
        {
            // SingleOrDefault returns null when no row matches and throws if more than one row has
            // the id.
            return Context.OrderStaff.SingleOrDefault(o => o.Id == orderId);
        }

        public async Task<OrderStaff> GetOrderByIdAsync(int orderId)
        {
            return await Context.OrderStaff.FirstOrDefaultAsync(o => o.Id == orderId);
        }

        public MSSQL.Models.OrderStaff GetOrderByIdIncludeStaffAndBindingCards(int orderId)
        {
            return Context.OrderStaff
                .Include(u => u.Staff)
                .ThenInclude(s => s.BindingCards)
                .SingleOrDefault(o => o.Id == orderId);
        }

        public MSSQL.Models.OrderStaff GetOrderByClosedOrderId(Guid closedOrderId)
        {
            return Context.OrderStaff.FirstOrDefault(o => o.ClosedOrderId == closedOrderId);
        }

        /// <summary>
        /// The query is deferred and runs only when the caller enumerates it.
        /// </summary>
        public IEnumerable<MSSQL.Models.OrderStaff> GetOrdersByGroupId(Guid groupId)
        {
            return Context.OrderStaff.Where(o => o.GroupId == groupId);
        }

        public IEnumerable<MSSQL.Models.OrderStaff> GetOrdersByClosedOrderId(Guid closedOrderId)
        {
            return Context.OrderStaff.Where(o => o.ClosedOrderId == closedOrderId);
        }

        /// <summary>
        /// Filters through the base GetAllBy for the requested subtype, so an id that belongs to a
        /// different subtype yields null.
        /// </summary>
        public TOrderStaff GetOrderById<TOrderStaff>(int orderId) where TOrderStaff : MSSQL.Models.OrderStaff
        {
            return GetAllBy<TOrderStaff>(o => o.Id == orderId).FirstOrDefault();
        }

        /// <summary>
        /// The date is only a lower bound: every later non-deleted order at that catering point is
        /// included, except orders flagged SendToRestaurantImmediately.
        /// </summary>
        public IEnumerable<MSSQL.Models.OrderStaff> GetClosedOrdersByStaffIdAndDate(int staffId, DateTime orderDate, int cateringPointId)
        {
            return Context.OrderStaff
                .Include(o => o.OrderStaffMenus)
                .Where(os => os.StaffId == staffId && os.OrderTimeUtc >= orderDate && os.CateringPointId == cateringPointId && !os.IsDeleted && !os.SendToRestaurantImmediately);
        }

        /// <summary>
        /// Returns the newest orders first, at most numOfOrders (three by default).
        /// </summary>
        public IEnumerable<MSSQL.Models.OrderStaff> GetLastOrders(int staffId, int cateringPointId, int numOfOrders = 3)
        {
            return Context.OrderStaff.Where(o => !o.IsDeleted && o.StaffId == staffId && o.CateringPointId == cateringPointId).OrderByDescending(o => o.OrderTimeUtc).Take(numOfOrders);
        }

		/// <summary>
		/// Passing currentTimeUtc evaluates the rule at a fixed moment, otherwise the current UTC
		/// time is used. A committed order is never reported as canceled.
		/// </summary>
		public bool IsCanceled(MSSQL.Models.OrderStaff orderStaff, DateTime? currentTimeUtc = null)
        {
            var now = currentTimeUtc ?? DateTime.UtcNow;

            var isCanceled = false;
            // Adding this negative span to now gives a five-minute grace. If the deadline is
            // 12:00, then at 12:06 the value 12:01 is later and the order counts as canceled,
            // while at 12:04 the value 11:59 is not.
            TimeSpan commitWaitingLimit = TimeSpan.FromMinutes(5).Negate();
            // When the order time equals its creation time, the deadline is the order time itself.
            if (orderStaff.OrderTimeUtc == orderStaff.CreatedUtc)
            {
                isCanceled = !orderStaff.CommittedUtc.HasValue && (now.Add(commitWaitingLimit) > orderStaff.OrderTimeUtc);
            }
            else
            {
                if (orderStaff.OrderType == OrderDeliveryType.JoinDelivery)
                {
                    // For join deliveries the deadline is the order time plus the geo region's
                    // commit minutes, or else the catering point's join-delivery minutes (zero if
                    // unset). CateringPoint must be loaded whenever GeoRegion is null.
                    var needCommitTime = orderStaff.OrderTimeUtc.AddMinutes(orderStaff.GeoRegion?.OrderCommitMinutes ?? orderStaff.CateringPoint.JoinDeliveryOrderCommitMinutes.GetValueOrDefault());
                    isCanceled = !orderStaff.CommittedUtc.HasValue && (now.Add(commitWaitingLimit) > needCommitTime);
                }
                else
                {
                    // All other order types use the client's commit calendar for the order's date,
                    // so Client, its delivery points and CateringPoint must be loaded.
                    isCanceled = !orderStaff.CommittedUtc.HasValue && IsLateToOrder(orderStaff.Client, orderStaff.CateringPoint, orderStaff.OrderTimeUtc.Date, now);
                }
            }

            return isCanceled;
        }

        /// <summary>
        /// Replaces the given catering point with the one on the client's non-deleted delivery
        /// point for that catering point and weekday. If there is no match it becomes null and the
        /// order counts as late.
        /// </summary>
        public bool IsLateToOrder(Client client, CateringPoint cateringPoint, DateTime orderDate, DateTime dateNow)
        {
            cateringPoint = client.Client_DeliveryPoint.FirstOrDefault(c => !c.IsDeleted && c.CateringPointId == cateringPoint.Id && c.DayOfWeek == (int)orderDate.DayOfWeek)?.CateringPoint;
            return IsLateToOrder(client.Id, cateringPoint, orderDate, dateNow);
        }

        private bool IsLateToOrder(int clientId, CateringPoint cateringPoint, DateTime orderDate, DateTime dateNow)
        {
            if (cateringPoint == null)
                return true;

            // DayOff values are compared below with the weekday number cast to short.
            var noCommitWeekDays = cateringPoint.CateringPoint_NoCommitDay.Where(d => !d.IsDeleted).Select(d => d.DayOff).ToList();

            var cateringPoint_SpecialClientSettings = cateringPoint.CateringPoint_SpecialClientSettings.FirstOrDefault(ct => ct.ClientId == clientId && !ct.IsDeleted);
            // Without client-specific settings, the commit deadline falls one day before the order
            // date.
            var daysForCommit = cateringPoint_SpecialClientSettings?.CommitDays ?? 1;
            var commitDate = orderDate.AddDays(daysForCommit * -1);

            // Steps back one day at a time while the commit date falls on an excluded weekday or,
            // for points that do not work on days off, on a DayOffCalendar date. This sends one
            // database query per step. The cap of about 100 steps ends the loop if every weekday
            // is excluded.
            var i = 0;
            while (noCommitWeekDays.Contains((short)commitDate.DayOfWeek)
                || cateringPoint.NotWorkingOnDayOff && Context.DayOffCalendar.Any(d => d.Date == commitDate.Date))
            {
                i++;
                commitDate = commitDate.AddDays(-1);
                if (i > 100)
                    break;
            }

            // The client-specific time comes first, then the catering point's time, then midnight.
            // Example: a Monday order with one commit day, where Sunday and Saturday are excluded,
            // gives Friday. With a 10:00 commit time the order is late from Friday 10:00.
            var commitTime = cateringPoint_SpecialClientSettings?.CommitTime ?? cateringPoint.DeliveryOrderCommitTime ?? TimeSpan.Zero;
            return dateNow >= commitDate + commitTime;
        }

        /// <summary>
        /// Covers a one-day window [orderDate, orderDate + 1 day) and keeps only committed orders
        /// without a transaction. Results are not tracked.
        /// </summary>
        public IEnumerable<MSSQL.Models.OrderStaff> GetCommittedOrderByStaffIdAndDate(int staffId, DateTime orderDate)
        {
            var endTime = orderDate.AddDays(1);

            return Context.OrderStaff.AsNoTracking()
                .Include(o => o.OrderStaffMenus)
                .Where(os => os.StaffId == staffId && !os.IsDeleted && os.OrderTimeUtc >= orderDate && os.OrderTimeUtc < endTime && os.CommittedUtc.HasValue && !os.TransactionId.HasValue);
        }

        public IEnumerable<MSSQL.Models.OrderStaff> GetCommittedOrderByStaffIdAndDate(int staffId, DateTime beginDateUtc, DateTime endDateUtc)
        {
            // Regular orders are loaded untracked with their catering point, so the time shift
            // below is never saved.
            var deliveryOrders = Context.Set<RegularOrderStaff>().AsNoTracking()
				.Include(o => o.OrderStaffMenus)
				.Include(o => o.CateringPoint)
				.Where(os => os.StaffId == staffId && !os.IsDeleted && os.OrderTimeUtc >= beginDateUtc && os.OrderTimeUtc <= endDateUtc && os.CommittedUtc.HasValue && !os.TransactionId.HasValue)
                .ToList();

            foreach (var deliveryOrder in deliveryOrders)
            {
                // Each regular order's time is moved by the catering point's transaction time, or
                // 18 hours by default. ToUniversalTime then treats an Unspecified-kind value as
                // local time.
                deliveryOrder.OrderTimeUtc = (deliveryOrder.OrderTimeUtc + (deliveryOrder.CateringPoint?.DeliveryOrderTransactionTime ?? new TimeSpan(18, 0, 0)))
                    .ToUniversalTime();
            }

			// The general result is materialized and Delivery-type orders are dropped in memory.
			// The shifted regular orders are then added with Union, which also removes duplicates
			// by the type's equality.
			return Context.OrderStaff
                .Include(o => o.OrderStaffMenus)
                .Where(os => os.StaffId == staffId && !os.IsDeleted && os.OrderTimeUtc >= beginDateUtc && os.OrderTimeUtc <= endDateUtc && os.CommittedUtc.HasValue && !os.TransactionId.HasValue)
                .ToList()
                .Where(os => os.OrderType != OrderDeliveryType.Delivery)
                .Union(deliveryOrders);
        }

        /// <summary>
        /// The period comes from the local calendar date of the order and the staff's charge rule,
        /// so Staff must be loaded.
        /// </summary>
        public List<MSSQL.Models.OrderStaff> GetOrdersInPeriod(MSSQL.Models.OrderStaff order)
        {
            var period = CalculatedPeriod.GetPeriodByRuleWithTimeUtc(order.OrderTimeUtc.ToLocalTime().Date, order.Staff.ChargeRuleEnum);

            return GetOrdersInPeriod(order.Staff.Id, period.Start, period.End);
        }

        /// <summary>
        /// The includes supply what IsCanceled and IsLateToOrder read. The filter keeps root orders
        /// with no children or only uncommitted children, and child orders that are committed and
        /// were created after commit.
        /// </summary>
        public List<MSSQL.Models.OrderStaff> GetOrdersInPeriod(int staffId, DateTime dateFrom, DateTime dateTo)
        {
            return Context.OrderStaff
                .Include(os => os.ParentOrder)
                .Include(os => os.InverseParentOrder)
                .Include(os => os.OrderStaffMenus)
                .ThenInclude(osm => osm.Dish)
                .Include(os => os.Client)
                .ThenInclude(s => s.Client_DeliveryPoint)
                .Include(os => os.CateringPoint)
                .ThenInclude(s => s.CateringPoint_NoCommitDay)
                .Include(os => os.CateringPoint)
                .ThenInclude(s => s.CateringPoint_SpecialClientSettings)
                .Include(os => os.GeoRegion)
                .Where(os => os.StaffId == staffId && dateFrom <= os.OrderTimeUtc && dateTo >= os.OrderTimeUtc
                   && !os.IsDeleted
                   && (os.ParentOrderId == null && os.InverseParentOrder.Count == 0
                   || os.ParentOrderId == null && os.InverseParentOrder.All(ch => ch.CommittedUtc == null)
                   || os.ParentOrderId != null && os.CreatedAfterCommit && !os.IsDeleted && os.CommittedUtc != null)
                ).ToList();
        }

        /// <summary>
        /// Only marks the menu lines for deletion. They are removed when the context's changes are
        /// saved.
        /// </summary>
        public void ClearOrderStaffMenu(int orderId)
        {
            var orderStaffMenu =
                Context.OrderStaffMenu
                    .Where(uc => uc.OrderStaffId == orderId);
            foreach (var entry in orderStaffMenu)
            {
                Context.OrderStaffMenu.Remove(entry);
            }
        }

        /// <summary>
        /// Keeps committed orders with a transaction and a status in this list, in an inclusive
        /// time range. At least one enabled flag must match a positive sum, so with both flags
        /// false nothing is returned.
        /// </summary>
        public IEnumerable<MSSQL.Models.OrderStaff> GetOrdersInPeriod(int staffId, DateTime fromUtc, DateTime toUtc, bool withCompensation, bool withLimit)
        {
            var successfulStatuses = new List<OrderStatus> {
                OrderStatus.Transaction,
                OrderStatus.FrozenForCancellation,
                OrderStatus.CancelledByDelivery,
                OrderStatus.Compensated,
                OrderStatus.Confirmed
            };

            return Context.OrderStaff
                .Where(os => !os.IsDeleted)
				.Where(os => successfulStatuses.Contains((OrderStatus)os.StatusId)
                    && os.CommittedUtc.HasValue
                    && os.TransactionId.HasValue
                    && os.StaffId == staffId
                    && os.OrderTimeUtc >= fromUtc
                    && os.OrderTimeUtc <= toUtc && (
                            (withCompensation && os.Transaction.CompensationSum > 0)
                    || (withLimit && os.Transaction.PurseSum > 0)
                    )
				);
        }

        /// <summary>
        /// Fetches one page of the shared ordered query, materialized as an array.
        /// </summary>
        public Task<OrderStaff[]> SelectOrderStaffAfterAsync(DateTime fromUtc, int page, int batchSize)
        {
            return SelectOrderStaffAfterAsync(fromUtc)
                .SkipTake(page, batchSize)
                .ToArrayAsync();
        }

        /// <summary>
        /// Counts the same filtered set that the paging method walks through.
        /// </summary>
        public Task<int> ReadTotalCountAsync(DateTime fromUtc)
        {
            return SelectOrderStaffAfterAsync(fromUtc).CountAsync();
        }

        /// <summary>
        /// Ordering by UpdatedUtc keeps the page boundaries consistent. Only orders with a staff id
        /// that were updated strictly after fromUtc are included.
        /// </summary>
        private IQueryable<OrderStaff> SelectOrderStaffAfterAsync(DateTime fromUtc)
        {
            return Context.OrderStaff
                .AsNoTracking()
                .Include(os => os.OrderStaffMenus)
                .OrderBy(os => os.UpdatedUtc)
                .Where(os => os.StaffId.HasValue && os.UpdatedUtc > fromUtc);
        }
    }
}
