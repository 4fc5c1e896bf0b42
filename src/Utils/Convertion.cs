namespace telmeRex.Utils;

public static class Convertion
{
    /// <summary> Телефон в формате хранения: только цифры, российский номер с кодом 7 </summary>
    public static string StringToPhone(this string phone)
    {
        if (string.IsNullOrWhiteSpace(phone))
            return phone;

        var digits = new string(phone.Where(char.IsDigit).ToArray());
        if (digits.Length == 11 && digits[0] == '8')
            return "7" + digits[1..];
        if (digits.Length == 10)
            return "7" + digits;

        return digits;
    }
}
