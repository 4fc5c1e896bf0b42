using telmeRex.MSSQL.Dtos.Operations;
using telmeRex.MSSQL.Helpers;
using telmeRex.MSSQL.Models;
using telmeRex.Shared.Enums;
using telmeRex.Utils;

namespace telmeRex.MSSQL.Interfaces;

/// <summary>
/// Reads and writes OperationsReport rows, which link transactions, payments and orders to one
/// operation history. The lookups take arrays, so one call covers a batch.
/// </summary>
public interface IReportRepository
{
    /// <summary>
    /// Gives the total count for one staff member over a fixed UTC window, for paging the
    /// operations list. Unlike SelectOperationsAsync, both bounds are required here, so an
    /// open-ended list still needs concrete dates. Example: 45 operations with limit 20 give 3
    /// pages.
    /// </summary>
    Task<int> SelectOperationsTotalCountAsync(int staffId, DateTime fromUtc, DateTime toUtc);

    /// <summary>
    /// Возвращяет операции за указанный инетревал времени
    /// </summary>
    /// <param name="staffId">Идентификатор стафа</param>
    /// <param name="page">Номер страницы</param>
    /// <param name="limit">Количество элементов на странице</param>
    /// <param name="fromUtc">IsNotNull только операции, которые произошли после этой даты</param>
    /// <param name="toUtc">IsNotNull только операции, которые произошли до этой даты</param>
    /// <param name="orderDeliveryTypes">IsNull - без фильтра по типу доставки заказа</param>
    /// <param name="transactionTypes">IsNull - без фильтра по типу транзакций</param>
    /// <param name="searchString">IsNull - без поиска</param>
    Task<PagedList<OperationsReport>> SelectOperationsAsync(int staffId, int page, int limit, DateTime? fromUtc, DateTime? toUtc,
        OrderDeliveryType[] orderDeliveryTypes, TransactionType[] transactionTypes,
        string searchString);

    /// <summary>
    /// Возвращает операцию по идентификатору
    /// </summary>
    /// <param name="operationId">Идентификатор операции в OperationReport</param>
    /// <returns>Информация по операции</returns>
    Task<OperationsReportDto> FindOperationAsync(int operationId);

    /// <summary>
    /// Выборка по массиву транзакций с регистрацией их связи с OperationsReport
    /// </summary>
    /// <param name="transactionIds">Массив идентификаторов транзакций</param>
    Task<OperationsReport[]> SelectByTransactionIdAsync(long[] transactionIds);

    /// <summary>
    /// Выборка по массиву платежей с регистрацией их связи с OperationsReport
    /// </summary>
    /// <param name="alfaOrdersIds">Массив идентификаторов платежей</param>
    Task<OperationsReport[]> SelectByAlfaOrdersIdAsync(int[] alfaOrdersIds);

    /// <summary>
    /// Выборка по массиву заказов с регистрацией их связи с OperationsReport
    /// </summary>
    /// <param name="orderStaffIds">Массив идентификаторов заказов</param>
    Task<OperationsReport[]> SelectByOrderStaffIdAsync(int[] orderStaffIds);

    /// <summary>
    /// Выборка операций по пересчету компенсаций
    /// </summary>
    /// <param name="compensationsDateTime">Контрольное дата и время</param>
    Task<OperationsReport[]> SelectCompensationOperationsByDateTimeAsync(DateTime compensationsDateTime);

    /// <summary>
    /// Выборка операций по пересчету компенсаций для конкретного staffId
    /// </summary>
    /// <param name="compensationsDateTime">Контрольное дата и время</param>
    /// <param name="staffId">Идентификатор стафа</param>
    Task<OperationsReport[]> SelectCompensationOperationsByDateAsync(DateTime compensationsDateTime, int staffId);

    /// <summary>
    /// Выборка по ResetCompensation операциям
    /// </summary>
    /// <param name="compensationsDateTime">Контрольное дата и время</param>
    Task<OperationsReport[]> SelectResetCompensationOperationsByDateTimeAsync(DateTime compensationsDateTime, int operationType);

    /// <summary>
    /// Обновление параметров операции в массиве по идентификаторам операции
    /// </summary>
    /// <param name="operations">Массив измененных операций</param>
    Task UpdateAsync(IEnumerable<OperationsReport> operations);
        
    /// <summary>
    /// Регистрирует созданные в таблицах операции в OperationsReport
    /// </summary>
    /// <param name="operations">Массив созданных таблицах операций</param>
    Task CreateAsync(IEnumerable<OperationsReport> operations);

    /// <summary>
    /// Удалить операции указанные в массиве
    /// </summary>
    /// <param name="operations">Массив созданных таблицах операций</param>
    Task DeleteAsync(IEnumerable<OperationsReport> operations);

}
