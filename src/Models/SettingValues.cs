/*
 * Holds one set of settings: a name, domain, several email addresses, a support phone, logo data,
 * a card name and boolean flags that turn menu and payment features on or off. Setting records
 * link these values to accessible areas through the Settings collection.
 */
using System.Collections.Generic;
#nullable disable
namespace telmeRex.MSSQL.Models;

public class SettingValues
{
    public SettingValues()
    {
        Settings = new HashSet<Setting>();
    }

    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public string Domain { get; set; } = null!;

    public string SupportEmail { get; set; } = null!;

    /// <summary>
    /// The null! initializers leave these strings null until assigned.
    /// </summary>
    public string RutinaEmail { get; set; }= null!;

    public string AccEmail { get; set; }= null!;

    /// <summary>
    /// IsPublicOpened is the only nullable flag, so it can be true, false or unset.
    /// </summary>
    public bool? IsPublicOpened { get; set; }

    /// <summary>
    /// LogoId is a short with no referenced record, separate from the LogoLink strings.
    /// </summary>
    public short LogoId { get; set; }

    public string SupportPhone { get; set; } = null!;

    public string InfoEmail { get; set; }= null!;

    public string AlohaEmail { get; set; } = null!;

    public bool ShowReport1C { get; set; }

    public string CardName { get; set; } = null!;

    public string LogoLink { get; set; } = null!;

    public string LogoLinkLight { get; set; }= null!;

    /// <summary>
    /// разрешена опция меню - доставка
    /// </summary>
    public bool IsDeliveryAllow { get; set; }

    /// <summary>
    /// разрешена опция меню - совместная доставка 
    /// </summary>
    public bool IsJoinDeliveryAllow { get; set; }

    public string NoreplyEmail { get; set; }= null!;

    /// <summary>
    /// These flags are non-nullable, so each one defaults to false on a new instance.
    /// </summary>
    public bool IsBankCardAllow { get; set; }

    public bool IsSnackBarAllow { get; set; }

    public bool IsLineCookAllow { get; set; }

    public bool IsRationDeliveryAllow { get; set; }

    public bool IsTelmeRexCardAllow { get; set; }

    public bool IsLoyaltyAllow { get; set; }

    public bool IsVendingAllow { get; set; }

    public bool IsTakeAwayAllow { get; set; }

    public bool ShowSpecialSettings { get; set; }

    public virtual ICollection<Setting> Settings { get; set; }
}
