namespace telmeRex.Utils;

/// <summary>
/// Правило списания (Id из DicChargeRule): период, в котором действует лимит или компенсация.
/// Disable и Free не задают периода: их период - текущие сутки.
/// </summary>
public enum ChargeRule : short
{
    Disable = 0,
    Day = 1,
    Week = 2,
    Month = 3,
    Free = 4
}
