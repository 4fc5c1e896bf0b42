/*
 * Restaurant list shapes: a base summary that implements ICateringPointId and holds the fields of
 * one list row, and a derived type. The derived type adds search words, tags, city name, publish
 * time, a last-month transaction count, special-offer type ids and lunch window and price data.
 */
using telmeRex.MSSQL.Interfaces;
using telmeRex.MSSQL.Models;
using telmeRex.Utils;
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Dtos.Restaurants
{
    /// <summary>
    /// Inherits every summary field, so it can be passed wherever RestaurantListInfo or
    /// ICateringPointId is expected.
    /// </summary>
    public class RestaurantListDto : RestaurantListInfo
    {
        public string SearchWords { get; set; }
        public IEnumerable<string> Tags { get; set; }
        public string CityName { get; set; }
        /// <summary>
        /// Nullable, so a restaurant with no publish time keeps null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? PublishedDateUtc { get; set; }

        public int CountTransactionsInLastMonth { get; set; }

        public IEnumerable<int> SpecialOfferTypes { get; set; }
        public TimeSpan? LunchTimeFrom { get; set; }
        public TimeSpan? LunchTimeTo { get; set; }
        public decimal? MinLunchPrice { get; set; }
        public decimal? MaxLunchPrice { get; set; }
    }

    public class RestaurantListInfo : ICateringPointId
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }

        public IEnumerable<CuisineDto> Cuisines { get; set; }

        public short TypeId { get; set; }
        public string TypeName { get; set; }

        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public double Rating { get; set; }
        public string Logo { get; set; }

        public bool CardPayment { get; set; }
        public bool QrPayment { get; set; }

        public bool IsOpen { get; set; }
        public string WorkTime { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no distance, for example when no reference point was given.
        /// </summary>
        public double? Distance { get; set; }

        public bool IsLockedByCompensation { get; set; }
    }
}
