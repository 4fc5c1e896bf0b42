/*
 * Set only at initialization: a special-offer type paired with its description text.
 */
using telmeRex.Utils;

namespace telmeRex.MSSQL.Dtos.Restaurants;

public class RestaurantSpecialOffer
{
    public SpecialOfferType OfferType { get; init; }

    public string Description { get; init; }
}
