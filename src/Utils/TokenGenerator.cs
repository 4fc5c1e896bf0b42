using System.Text;

namespace telmeRex.Utils;

public static class TokenGenerator
{
    /// <summary> Токен для клиента: обратимое кодирование (Base64 URL-safe), API раскодирует его обратно </summary>
    public static string Encrypt(string value)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(value)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
