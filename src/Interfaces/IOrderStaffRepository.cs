/*
 * Reads and changes OrderStaff orders: lookups by id, group id or closed-order id, date and period
 * queries, cancel and lateness checks, menu clearing and paged reads. It also exposes generic Add,
 * GetAll and GetAllBy members for any class type. Add returns an Entity Framework Core
 * EntityEntry, so callers can see tracking state.
 */
using System.Linq.Expressions;
using telmeRex.MSSQL.Helpers;
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Interfaces;

public interface IOrderStaffRepository
{
	OrderStaff GetEntryOrderStaff(OrderStaff order);

	OrderStaff GetOrderById(int orderId);

	/// <summary>
	/// Generic overload returns the order typed as a caller-chosen subclass of OrderStaff.
	/// </summary>
	TOrderStaff GetOrderById<TOrderStaff>(int orderId) where TOrderStaff : OrderStaff;

	Task<OrderStaff> GetOrderByIdAsync(int orderId);

	OrderStaff GetOrderByIdIncludeStaffAndBindingCards(int orderId);

	OrderStaff GetOrderByClosedOrderId(Guid closedOrderId);

	IEnumerable<OrderStaff> GetOrdersByGroupId(Guid groupId);

	IEnumerable<OrderStaff> GetOrdersByClosedOrderId(Guid closedOrderId);

	IEnumerable<OrderStaff> GetClosedOrdersByStaffIdAndDate(int staffId, DateTime orderDate, int cateringPointId);

	/// <summary>
	/// numOfOrders defaults to 3 when not passed.
	/// </summary>
	IEnumerable<OrderStaff> GetLastOrders(int staffId, int cateringPointId, int numOfOrders = 3);

	/// <summary>
	/// currentTimeUtc is optional and defaults to null, so callers may pass the moment to check
	/// against.
	/// </summary>
	bool IsCanceled(OrderStaff orderStaff, DateTime? currentTimeUtc = null);

	/// <summary>
	/// Both the order date and the current date are passed in explicitly rather than read from a
	/// clock.
	/// </summary>
	bool IsLateToOrder(Client client, CateringPoint cateringPoint, DateTime orderDate, DateTime dateNow);

	IEnumerable<OrderStaff> GetCommittedOrderByStaffIdAndDate(int staffId, DateTime orderDate);

	/// <summary>
	/// Overload that takes a UTC begin and end in place of a single order date.
	/// </summary>
	IEnumerable<OrderStaff> GetCommittedOrderByStaffIdAndDate(int staffId, DateTime beginDateUtc, DateTime endDateUtc);
	/// <summary>
	/// Overloads take either an existing order or a staff id with a date range.
	/// </summary>
	List<OrderStaff> GetOrdersInPeriod(OrderStaff order);

	List<OrderStaff> GetOrdersInPeriod(int staffId, DateTime dateFrom, DateTime dateTo);
	
	/// <summary>
	/// Выбирает все заказы удовлетворяющие условию.
	/// </summary>
	/// <param name="staffId">Идентификатор стаффа</param>
	/// <param name="fromUtc">Начало периода</param>
	/// <param name="toUtc">Конец периода</param>
	/// <param name="withCompensation">Обязательно использование компенсации или нет</param>
	/// <param name="withLimit">Возращать заказы с лимитами или может ошибки</param>
	/// <returns>Заказы</returns>
	IEnumerable<OrderStaff> GetOrdersInPeriod(int staffId, DateTime fromUtc, DateTime toUtc, bool withCompensation,
		bool withLimit);

	/// <summary>
	/// Удаляет все элементы в меню для данного заказа
	/// </summary>
	/// <param name="orderId">Идентификатор удаляемого заказа</param>
	void ClearOrderStaffMenu(int orderId);

	/// <summary>
	/// Paged read after fromUtc. It pairs with ReadTotalCountAsync over the same fromUtc: 45 rows
	/// at batch size 20 give 3 pages.
	/// </summary>
	Task<OrderStaff[]> SelectOrderStaffAfterAsync(DateTime fromUtc, int page, int batchSize);
	Task<int> ReadTotalCountAsync(DateTime fromUtc);

	Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<T> Add<T>(T entity) where T : class;
	List<T> GetAll<T>() where T : class;
	/// <summary>
	/// Takes an Expression, not a delegate, so a query provider can translate the predicate.
	/// </summary>
	List<T> GetAllBy<T>(Expression<Func<T, bool>> predicate) where T : class;
}
