namespace telmeRex.MSSQL.Enums.Compensation;

/// <summary> Тип компенсации сотрудника (Staff.CompensationType) </summary>
public static class CompensationType
{
    /// <summary> Фиксированная компенсация в день; иначе - дневная компенсация на число рабочих дней периода </summary>
    public const short Fixed = 0;
}
