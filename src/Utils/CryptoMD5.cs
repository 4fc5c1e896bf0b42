using System.Security.Cryptography;
using System.Text;

namespace telmeRex.Utils;

public static class CryptoMD5
{
    /// <summary> MD5 строки (UTF-8) в шестнадцатеричном виде, строчными буквами </summary>
    public static string GetHashMD5(string value)
    {
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(value)));
    }
}
