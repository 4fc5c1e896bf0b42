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
        var start = rule switch
        {
            ChargeRule.Week => day.AddDays(-(((int)day.DayOfWeek + 6) % 7)),
            ChargeRule.Month => new DateTime(day.Year, day.Month, 1),
            _ => day
        };
        var next = rule switch
        {
            ChargeRule.Week => start.AddDays(7),
            ChargeRule.Month => start.AddMonths(1),
            _ => start.AddDays(1)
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
