/*
 * Holds take-away settings for a catering point, keyed by CateringPointId with no separate Id.
 * Commit minutes, both discount percents and the coordinates are nullable, so null means unset
 * rather than zero. Emails, contacts, address and phone are strings that may be null.
 */
namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_TakeAway
{
    public int CateringPointId { get; set; }

    public int? OrderCommitMinutes { get; set; }

    public short? DiscountPercent { get; set; }

    public short? DiscountPercentLunch { get; set; }

    public string SpecialDiscountDescription { get; set; }

    public string LunchDescription { get; set; }

    public string OrderSendMethodDescription { get; set; }

    public string OrderEmail { get; set; }

    public string DisputeEmail { get; set; }

    public string MenuUploadMethod { get; set; }

    public string Contacts { get; set; }

    public string AddressDescription { get; set; }

    public string Address { get; set; }

    public double? Lat { get; set; }

    public double? Lng { get; set; }

    public string RestaurantPhone { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }
}
