namespace telmeRex.MSSQL.Interfaces;

/// <summary>
/// IsDayOff and IsDayOffAsync take the same DateTime argument, so keep their behaviour in step when
/// changing either one.
/// </summary>
public interface IDayOffCalendarRepository
{
    /// <summary>
    /// Проверяет указанная дата выходным днем или нет
    /// </summary>
    /// <param name="date">Дата которую проверяем</param>
    /// <returns>Результат проверки</returns>
    bool IsDayOff(DateTime date);

    /// <summary>
    /// Возвращает перечень выходных дней
    /// </summary>
    /// <param name="dateFrom">Начальная дата периода</param>
    /// <param name="dateTo">Конечная дата периода</param>
    /// <returns>Результат проверки</returns>
    IEnumerable<DateTime> GetDaysOffInPeriod(DateTime dateFrom, DateTime dateTo);
    
    /// <summary>
    /// Проверяет указанная дата выходным днем или нет
    /// </summary>
    /// <param name="date">Дата которую проверяем</param>
    /// <returns>Результат проверки</returns>
    Task<bool> IsDayOffAsync(DateTime date);
}
