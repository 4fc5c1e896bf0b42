/*
 * Holds a restaurant request with its name and address, an optional city and coordinates, legal
 * and bank details, a contact, comments and a short Status backed by DicRequestStatus. ClientId
 * and CateringPointId are nullable, so a request can exist without either.
 */
using System;
#nullable disable
namespace telmeRex.MSSQL.Models;

public class RestaurantRequest
{
    public int Id { get; set; }

    /// <summary>
    /// The null! initializers leave these required strings null until assigned. The string?
    /// properties are optional.
    /// </summary>
    public string RestaurantName { get; set; } = null!;

    public string FactAddress { get; set; } = null!;

    public int? CityId { get; set; }

    /// <summary>
    /// Lat and Lng are independent nullable doubles, so either one can be missing.
    /// </summary>
    public double? Lat { get; set; }

    public double? Lng { get; set; }

    public string WebSite { get; set; } = null!;

    public string LegalEntity { get; set; } = null!;

    public string LegalAddress { get; set; } = null!;

    public string INN { get; set; } = null!;

    public string? KPP { get; set; }

    public string? OGRN { get; set; }

    public string? BankName { get; set; }

    public string? BankBik { get; set; }

    public string? SettlementAccount { get; set; }

    public string? CorrespondentAccount { get; set; }

    public bool WithVAT { get; set; }

    public string ContactName { get; set; } = null!;

    public string? ContactPosition { get; set; }

    public string Email { get; set; } = null!;

    public string? Phone { get; set; }

    public string? ManagerComment { get; set; }

    public int? ClientId { get; set; }

    public int? CateringPointId { get; set; }

    /// <summary>
    /// Status pairs with StatusNavigation, which is declared non-nullable.
    /// </summary>
    public short Status { get; set; }

    public DateTime CreatedUtc { get; set; }

    public DateTime UpdatedUtc { get; set; }

    public int? UpdatedBy { get; set; }

    public string? RestaurantComment { get; set; }

    public virtual CateringPoint? CateringPoint { get; set; }

    public virtual DicCity? City { get; set; }

    public virtual Client? Client { get; set; }

    public virtual DicRequestStatus StatusNavigation { get; set; } = null!;

    public virtual User? UpdatedByNavigation { get; set; }
}
