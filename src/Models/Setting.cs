/*
 * Links an AccessibleArea to a SettingValues set, with a soft-delete flag.
 */
#nullable disable
namespace telmeRex.MSSQL.Models;

public class Setting
{
    public int Id { get; set; }

    public int AccessibleAreaId { get; set; }

    public int SettingValuesId { get; set; }

    public bool IsDeleted { get; set; }

    public virtual AccessibleArea AccessibleArea { get; set; } = null!;

    public virtual SettingValues SettingValues { get; set; } = null!;
}
