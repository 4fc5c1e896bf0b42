namespace telmeRex.Utils;

public static class Utility
{
    /// <summary> Единица периода фоновой задачи (JobSettings.PeriodType) </summary>
    public enum JobPeriodType : short
    {
        None = 0,
        Minute = 1,
        Hour = 2,
        Day = 3,
        Week = 4,
        Month = 5
    }
}
