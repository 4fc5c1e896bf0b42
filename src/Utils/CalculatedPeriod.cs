namespace telmeRex.Utils;

/// <summary> Расчетный период [Start, End] правила списания </summary>
public class CalculatedPeriod
{
    public DateTime Start { get; set; }

    public DateTime End { get; set; }

    /// <summary> Период по локальной календарной дате: от начала первого дня до конца последнего </summary>
    public static CalculatedPeriod GetPeriodByRule(DateTime date, ChargeRule rule)
    {
        var day = date.Date;
        var monday = day.AddDays(-(((int)day.DayOfWeek + 6) % 7));
        var month = new DateTime(day.Year, day.Month, 1);
        var (start, next) = rule switch
        {
            ChargeRule.Week => (monday, monday.AddDays(7)),
            ChargeRule.Month => (month, month.AddMonths(1)),
            _ => (day, day.AddDays(1))
        };

        return new CalculatedPeriod { Start = start, End = next.AddTicks(-1) };
    }

    /// <summary> Тот же период по локальной дате, границы в UTC </summary>
    public static CalculatedPeriod GetPeriodByRuleWithTimeUtc(DateTime date, ChargeRule rule)
    {
        var period = GetPeriodByRule(date, rule);

        return new CalculatedPeriod
        {
            Start = DateTime.SpecifyKind(period.Start, DateTimeKind.Local).ToUniversalTime(),
            End = DateTime.SpecifyKind(period.End, DateTimeKind.Local).ToUniversalTime()
        };
    }
}
