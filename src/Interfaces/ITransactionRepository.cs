using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Interfaces;

/// <summary>
/// Period arguments here are UTC and half-open: the start is included and the end is excluded. For
/// one day, pass 00:00 of that day and 00:00 of the next. A transaction at exactly the next
/// midnight then counts only in the next day, so adjacent periods never count one transaction
/// twice.
/// </summary>
public interface ITransactionRepository
{
	/// <summary>
	/// Возвращает сумму транзакций для указанного стаффа в определённый период
	/// Дату передавать в UTC, а период указывать как [..)!
	/// </summary>
	/// <param name="staffId">Id стаффа</param>
	/// <param name="periodStartUtc">Начало периода</param>
	/// <param name="periodEndUtc">Конец периода</param>
	decimal GetTransactionSumInPeriod(int staffId, DateTime periodStartUtc, DateTime periodEndUtc);


	/// <summary>
	/// Возвращает сумму транзакций для указанного стаффа в определённый период для разных типов транзакций
	/// Дату передавать в UTC, а период указывать как [..)!
	/// </summary>
	/// <param name="staffId">Id стаффа</param>
	/// <param name="dateFromUtc">Начало периода</param>
	/// <param name="dateToUtc">Конец периода</param>
	/// <param name="spentCompensationSum">Общая сумма оплаченных транзакций гудосами</param>
	/// <param name="spentAccumulatedCompensationSum">Общая сумма оплаченных транзакций гудосами накопившимися за отутсвие активности</param>
	/// <param name="spentSurchargeSum">Общая сумма оплаченных транзакций наличными</param>
	/// <param name="spentPurseSum">Общая сумма списанных гудосов из кошелька</param>
	decimal GetTransactionsSumsInPeriod(
		int staffId, 
		DateTime dateFromUtc,
		DateTime dateToUtc,
		out decimal spentCompensationSum,
		out decimal spentAccumulatedCompensationSum,
		out decimal spentSurchargeSum,
		out decimal spentPurseSum);

	/// <summary>
	/// Dать сумму офлайн-транзакций стаффа, по соответствующей политике.
	/// </summary>
	/// <param name="staff">Объект который обладает правами STAFF на оплату оффлайн</param>
	/// <param name="dateUtc">Дата</param>
	/// <returns>Сумма офлайн-транзакций</returns>
	decimal GetOfflineTransactionSum(Staff staff, DateTime dateUtc);

	/// <summary>
	/// Returns an IQueryable, so nothing runs until it is enumerated, and further Where or Sum
	/// calls compose into the same query. Enumerate it while the repository's data context is still
	/// alive.
	/// </summary>
	IQueryable<Transaction> GetTransactionsInPeriod(int staffId, DateTime dateFromUtc, DateTime dateToUtc);

	/// <summary>
	/// Выборка транзакций
	/// </summary>
	/// <param name="fromUtc">Выбрать транзакции созданные после таймспамп, не включительно</param>
	/// <param name="page">Номер страницы - пейджинг</param>
	/// <param name="batchSize">Размер страницы - пейджинг</param>
	Task<Transaction[]> SelectTransactionsAfterAsync(DateTime fromUtc, int page, int batchSize);

	/// <summary>
	/// Counts rows for the same fromUtc as SelectTransactionsAfterAsync, so callers can size the
	/// paging loop. Example: 250 rows with batchSize 100 take 3 pages.
	/// </summary>
	Task<int> ReadTotalCountAsync(DateTime fromUtc);

	/// <summary>
	/// Sync and async forms of one period sum, with identical arguments; keep them in step when
	/// changing either.
	/// </summary>
	decimal GetTransactionsSumInPeriod(
		int staffId,
		DateTime dateFromUtc,
		DateTime dateToUtc);

	Task<decimal> GetTransactionsSumInPeriodAsync(
		int staffId,
		DateTime dateFromUtc,
		DateTime dateToUtc);

	/// <summary>
	/// totalCount reports the full row count, so a caller can page with page and limit. Because it
	/// is an out parameter, this method cannot become async without a signature change.
	/// </summary>
	IEnumerable<GetTransactionsForStaffResult> GetTransactionsForStaff(
        string username,
        int page,
        int limit,
        int? type, // transactionDeviceType
        out int totalCount
    );

	void Save(Transaction transaction);

	/// <summary>
	/// Возвращает сумму транзакций с OrderType != 3 (НЕ Доставка) для указанного стаффа в определённый период
	/// Дату передавать в UTC, а период указывать как [..)!
	/// </summary>
	/// <param name="staffId">Id стаффа</param>
	/// <param name="dateFromUtc">Начало периода</param>
	/// <param name="dateToUtc">Конец периода</param>
	decimal GetTransactionsSumInPeriodNotDelivery(int staffId, DateTime dateFromUtc, DateTime dateToUtc);

	/// <summary>
	/// Возвращает сумму транзакций для указанного стаффа в определённый период (с учетом доплат)
	/// Дату передавать в UTC, а период указывать как [..)!
	/// </summary>
	/// <param name="staffId">Id стаффа</param>
	/// <param name="periodStartUtc">Начало периода</param>
	/// <param name="periodEndUtc">Конец периода</param>
	decimal GetTransactionSurchargeSumInPeriod(int staffId, DateTime periodStartUtc, DateTime periodEndUtc);

	/// <summary>
	/// Возвращает сумму транзакций для указанного стаффа в определённый период
	/// Дату передавать в UTC, а период указывать как [..)!
	/// </summary>
	/// <param name="staffId">Id стаффа</param>
	/// <param name="dateFromUtc">Начало периода</param>
	/// <param name="dateToUtc">Конец периода</param>
	decimal GetSpentTransactionsSum(int staffId, DateTime dateFromUtc, DateTime dateToUtc);

	/// <summary>
	/// Находит родительскую транзакцию для Возврата по транзакции
	/// </summary>
	/// <param name="parentTransactionId">Родительский ID Транзакции</param>
	/// <param name="transactionSum">Сумма дочерней транзакции</param>
	/// <param name="transactionDeviceId">Идентификатор дочерней транзакции</param>
	/// <returns>Родительская транзакция</returns>
	Transaction GetParentRefundTransaction(long parentTransactionId, decimal transactionSum, string transactionDeviceId);

	/// <summary>
	/// Возвращает сумму компенсации для указанного стаффа в определённый период. Дату передавать в UTC, а период указывать как [..)!
	/// </summary>
	/// <param name="staffId">Id стаффа</param>
	/// <param name="dateFromUtc">Начало периода</param>
	/// <param name="dateToUtc">Конец периода</param>
	decimal GetTransactionCompensatedSum(int staffId, DateTime dateFromUtc, DateTime dateToUtc);

	/// <summary>
	/// Async form of GetTransactionCompensatedSum with the same arguments. Pass the period as
	/// documented there: UTC, with the start included and the end excluded.
	/// </summary>
	Task<decimal> GetTransactionCompensatedSumAsync(int staffId, DateTime dateFromUtc, DateTime dateToUtc);

	/// <summary>
	/// Находит компенсацию возврата в OperationReports Истории Возврата
	/// </summary>
	/// <param name="transactionId">ID Транзакции</param>
	/// <returns>Транзакция</returns>
	Task<Transaction> FindCancellationTransactionAsync(long? transactionId);

	/// <summary>
	/// Массовый поиск компенсаций возврата в OperationReports Истории Возврата
	/// </summary>
	/// <param name="transactionIds">IDs Транзакции</param>
	/// <returns>Транзакции</returns>
	Task<Transaction[]> FindCancellationTransactionsAsync(long[] transactionIds);

	/// <summary>
    /// Возвращает диапазон транзакций по фильтрам
    /// </summary>
    /// <param name="staffId">Id стаффа</param>
    /// <param name="dateFromUtc">начало периода</param>
    /// <param name="dateToUtc">конец периода</param>
    /// <param name="withCompensation">включать подарок руководства</param>
    /// <param name="withPurseSum">включать Бюджет</param>
    public IQueryable<Transaction> GetTransactionsInPeriodFiltered(
	    int staffId,
        DateTime dateFromUtc,
        DateTime dateToUtc,
        bool withCompensation = true,
        bool withPurseSum = true
        );

    /// <summary>
    /// Возвращает сумму транзакций для указанного стаффа в определённый период
    /// Дату передавать в UTC, а период указывать как [..)!
    /// </summary>
    /// <param name="staffId">Id стаффа</param>
    /// <param name="periodStartUtc">Начало периода</param>
    /// <param name="periodEndUtc">Конец периода</param>
    decimal GetTransactionPurseSumInPeriod(int staffId, DateTime periodStartUtc, DateTime periodEndUtc);
    /// <summary>
    /// Возвращает сумму транзакций для указанного стаффа в определённый период
    /// Дату передавать в UTC, а период указывать как [..)!
    /// </summary>
    /// <param name="staffId">Id стаффа</param>
    /// <param name="periodStartUtc">Начало периода</param>
    /// <param name="periodEndUtc">Конец периода</param>
    Task<decimal> GetTransactionPurseSumInPeriodAsync(int staffId, DateTime periodStartUtc, DateTime periodEndUtc);
    /// <summary>
    /// Возвращает сумму компенсации которая накопилась за отсутствие активности
    /// Дату передавать в UTC, а период указывать как [..)
    /// </summary>
    /// <param name="staffId">Id стаффа</param>
    /// <param name="periodStartUtc">Начало периода</param>
    /// <param name="periodEndUtc">Конец периода</param>
    Task<decimal> GetTransactionAccumulatedSumInPeriodAsync(int staffId, DateTime periodStartUtc, DateTime periodEndUtc);
    
    /// <summary>
    /// Возвращает транзакции за период
    /// </summary>
    /// <param name="staffId">Identifier staff</param>
    /// <param name="fromUtc">From</param>
    /// <param name="toUtc">To</param>
    Task<Transaction[]> SelectTransactionsByPeriodAsync(int staffId, DateTime fromUtc, DateTime toUtc);

    /// <summary>
    /// Возвращает суммарное потраченное за период
    /// </summary>
    /// <param name="staffId">Identifier staff</param>
    /// <param name="dateFromUtc">From</param>
    /// <param name="dateToUtc">To</param>
    Task<TransactionPeriodSummary> GetTransactionPeriodSummary(int staffId, DateTime dateFromUtc, DateTime dateToUtc);
}
