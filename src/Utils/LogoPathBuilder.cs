namespace telmeRex.Utils;

public static class LogoPathBuilder
{
    /// <summary> Адрес логотипа ресторана, как и прочие его изображения </summary>
    public static string LogoPath(Guid? logoId, string domain)
    {
        return logoId == null ? null : $"{domain}/image/image/{logoId}";
    }
}
