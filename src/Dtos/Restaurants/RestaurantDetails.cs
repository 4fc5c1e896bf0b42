/*
 * Restaurant detail shapes for one full restaurant card, with contact, location, payment, legal,
 * schedule, lunch-price and special-offer fields. Nested types hold per-day schedules and legal
 * details, and a separate city type lists allowed product types. Nothing here computes values, so
 * every field holds whatever the code building the object set.
 */
using telmeRex.Utils;
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Dtos.Restaurants
{
    public class RestaurantDetails
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Description { get; set; }
        public string[] Phones { get; set; }

        public string WebSite { get; set; }

        public IEnumerable<CuisineDto> Cuisines { get; set; }

        public short TypeId { get; set; }
        public string TypeName { get; set; }

        /// <summary>
        /// Nullable, so a restaurant with no coordinates stays null rather than becoming 0,0.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public double Rating { get; set; }
        public string Logo { get; set; }
        public string Background { get; set; }
        public IEnumerable<string> Images { get; set; }

        public bool CardPayment { get; set; }
        public bool QrPayment { get; set; }

        public RestaurantLegalInfo LegalInfo { get; set; }
        /// <summary>
        /// Each entry is one weekday with its own list of periods.
        /// </summary>
        public IEnumerable<RestaurantDetailsSchedule> Schedules { get; set; }

        public bool ChargeOnWeekends { get; set; }
        public bool IsMultiCompensationActive { get; set; }
        /// <summary>
        /// Each period keeps From and To as plain strings, so no time parsing or ordering check
        /// happens here.
        /// </summary>
        public PeriodModel[] MultiCompensation { get; set; }

        public bool IsOpen { get; set; }

        /// <summary>
        /// Null means no lunch window was set; nothing in this class checks that From comes before
        /// To or that MinLunchPrice is at most MaxLunchPrice.
        /// </summary>
        public TimeSpan? LunchTimeFrom { get; set; }
        public TimeSpan? LunchTimeTo { get; set; }
        public decimal? MinLunchPrice { get; set; }
        public decimal? MaxLunchPrice { get; set; }


        public IEnumerable<RestaurantSpecialOffer> SpecialOffers { get; set; }
    }

    public class RestaurantDetailsSchedule
    {
        /// <summary>
        /// Set by whoever fills the schedule, since this type has no logic to compute it.
        /// </summary>
        public bool IsToday { get; set; }
        public DayOfWeek DayOfWeek { get; set; }
        public IEnumerable<RestaurantSchedulePeriod> Periods { get; set; }
    }

    public class RestaurantCityDto
    {
        public int CityId { get; set; }
        public string CityName { get; set; }
        public IEnumerable<CateringPointProductType> AllowedProductType { get; set; }
    }

    public class RestaurantLegalInfo
    {
        public string LegalEntity { get; set; }
        public string Inn { get; set; }
        public string Ogrn { get; set; }
    }
}
