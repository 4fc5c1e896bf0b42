/*
 * Returns the last processing time in UTC for a notification type; the result may be null.
 */
namespace telmeRex.MSSQL.Interfaces;

public interface IJobSettingsRepository
{
    Task<DateTime?> GetLastProcessDateTimeUtcAsync(NotificationTypes notificationType);
}
