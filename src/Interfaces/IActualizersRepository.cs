/*
 * Reads actualizer records, either all at once or by name. It also updates a named actualizer's
 * last-update and next-start UTC times, and both times may be null.
 */
using telmeRex.MSSQL.Models;
using telmeRex.Utils;

namespace telmeRex.MSSQL.Interfaces;

public interface IActualizersRepository
{
    /// <summary>
    /// Выборка по всем агентам
    /// </summary>
    Task<Actualizer[]> SelectAllActualizersAsync();

    Task<Actualizer> ReadAsync(string name);

    Task UpdateDateTimeUtcAsync(string name, DateTime? nextLastUpdateDateTimeUtc, DateTime? nextStartDateTimeUtc);
}
