namespace telmeRex.Utils;

public static class CardUtil
{
    /// <summary> Начало (UTC) текущего периода списания по локальному времени </summary>
    public static DateTime GetPeriodStartUtc(this ChargeRule chargeRule, DateTime localDateTime)
    {
        return CalculatedPeriod.GetPeriodByRuleWithTimeUtc(localDateTime, chargeRule).Start;
    }
}
