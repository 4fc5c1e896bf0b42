namespace telmeRex.Utils;

public static class DateTimeExtensions
{
    /// <summary> UTC -> локальное время города, timeZone - смещение от UTC в часах (DicCity.TimeZone) </summary>
    public static DateTime ToLocal(this DateTime utc, int timeZone)
    {
        return DateTime.SpecifyKind(utc.AddHours(timeZone), DateTimeKind.Unspecified);
    }

    /// <summary> Локальное время города -> UTC </summary>
    public static DateTime ToUtc(this DateTime local, int timeZone)
    {
        return DateTime.SpecifyKind(local.AddHours(-timeZone), DateTimeKind.Utc);
    }

    /// <summary> Локальное время суток сервера -> время суток в UTC </summary>
    public static TimeSpan ToUniversalTime(this TimeSpan localTimeOfDay)
    {
        var utc = localTimeOfDay - TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
        return TimeSpan.FromTicks((utc.Ticks % TimeSpan.TicksPerDay + TimeSpan.TicksPerDay) % TimeSpan.TicksPerDay);
    }
}
