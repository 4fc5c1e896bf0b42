/*
 * Four independent special-offer filter flags; each defaults to false until set.
 */
namespace telmeRex.MSSQL.Dtos.Restaurants;

public class SpecialOfferFilters
{
    public bool BusinessLunch { get; set; }

    public bool MenuDiscount { get; set; }

    public bool SpecialOffers { get; set; }

    public bool Gifts { get; set; }
}
