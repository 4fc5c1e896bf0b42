/*
 * Handles AlfaOrders payment orders: lookup, creation, debt queries, refund details and paged
 * reads. The creation methods chain by their types. AddAlfaOrder takes a transaction and returns
 * an order, AddAlfaBundle needs that order, and AddAlfaCartItem needs the bundle plus the
 * transaction. Each step therefore needs the previous step's result.
 */
using telmeRex.MSSQL.Helpers;
using telmeRex.Utils;
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Interfaces;

public interface IAlfaRepository
{
    Task<AlfaOrders> FindAsync(string alfaOrderId, AlfaProceedType proceedTypeId);

    /// <summary>
    /// Amount is a long, unlike the decimal sums used elsewhere; every parameter after staffId is
    /// optional and defaults to null.
    /// </summary>
    AlfaOrders Add(AlfaRequestTypes requestTypeId, long amount, int? userId, int staffId,
        string description = null, AlfaProceedType? proceedTypeId = null, List<Transaction> transactions = null,
        int? parentOrderId = null, DateTime? startDateTime = null);

    /// <summary>
    /// Returns a decimal debt sum and, through out parameters, the debt ids and a long sum.
    /// secondsToWait defaults to 0, withFrozenDebts to true, and untilDateTimeCreatedUtc to null.
    /// </summary>
    decimal GetDebtOrdersSum(int staffId, out List<int> alfaDebtsIdList, out long longDebtSum,
        int secondsToWait = 0, bool withFrozenDebts = true, DateTime? untilDateTimeCreatedUtc = null);

    /// <summary>
    /// Takes the same filters and defaults as GetDebtOrdersSum, but returns the orders and passes
    /// both sums out.
    /// </summary>
    IEnumerable<AlfaOrders> GetDebtOrders(int staffId, out decimal debtSum, out long longDebtSum,
        int secondsToWait = 0, bool withFrozenDebts = true, DateTime? untilDateTimeCreatedUtc = null);

    /// <summary>
    /// Удаляет старые неподтвержденные карты пользователя
    /// </summary>
    /// <param name="staffId">ID-сотрудника</param>
    void DeleteOldCards(int staffId);

    AlfaOrders AddAlfaOrder(Transaction transaction);

    AlfaCartItem AddAlfaCartItem(AlfaBundle bundle, Transaction transaction);

    AlfaBundle AddAlfaBundle(AlfaOrders alfaOrder);

    AlfaOrders GetAlfaOrderByTransactionId(long transactionId);

    /// <summary>
    /// Every filter is nullable here, unlike the staff-bound debt methods above.
    /// </summary>
    IEnumerable<GetAlfaOrderDebtsResult> GetAlfaOrderDebts(
        int? staffId,
        bool? withFrozenDebts,
        int? secondsToWait,
        DateTime? dateCreatedUtc,
        int? clientId
    );

    /// <summary>
    /// Result is keyed by transaction id; each value pairs a bool with an optional date.
    /// </summary>
    IDictionary<long, Tuple<bool, DateTime?>> GetRefundDetails(IEnumerable<long> transactionIds);

    /// <summary>
    /// Paged read after fromUtc. ReadTotalCountAsync takes the same fromUtc, so a caller can
    /// compute pages: 250 rows at batch size 100 give 3 pages.
    /// </summary>
    Task<AlfaOrders[]> SelectDebtReturnAfterAsync(DateTime fromUtc, int page, int batchSize);
    Task<int> ReadTotalCountAsync(DateTime fromUtc);

    Task<AlfaOrders> GetLastBindingOrderAsync(int staffId);
}
