namespace telmeRex.Utils;

/// <summary> Часы сервиса: текущее время в UTC и локальное время сервера </summary>
public static class NDateTime
{
    public static DateTime UtcNow => DateTime.UtcNow;

    public static DateTime Now => DateTime.Now;
}
