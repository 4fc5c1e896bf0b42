using System.ComponentModel;
using System.Reflection;

namespace telmeRex.Utils;

public static class EnumExtensions
{
    /// <summary> Текст атрибута [Description] значения, иначе его имя </summary>
    public static string GetDescription(this Enum value)
    {
        var field = value.GetType().GetField(value.ToString());
        return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
    }
}
