/*
 * One row of a restaurant list. It carries identity, contact and type data, optional coordinates,
 * a rating average, an optional logo Guid, a schedule and an optional lunch time window. It also
 * carries a lunch price range, loyalty, offer, delivery and promotion texts, an images string and
 * QR and card payment flags. TotalRowsCount travels on every row.
 */
using System;
namespace telmeRex.MSSQL.Models
{
    public partial class GetRestaurantsListResult
    {
        public int Id { get; set; }
        public bool IsReadyToConnect { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Description { get; set; }
        public string WebSite { get; set; }
        public string Phones { get; set; }
        public short TypeId { get; set; }
        public string TypeName { get; set; }
        public Nullable<double> Latitude { get; set; }
        public Nullable<double> Longitude { get; set; }
        /// <summary>
        /// RatingAverage is a non-nullable double here, while GetCateringPointRating_Result keeps
        /// its average nullable.
        /// </summary>
        public double RatingAverage { get; set; }
        /// <summary>
        /// The logo is a nullable Guid, the same type as ImageStore.Id, not an int image id.
        /// </summary>
        public Nullable<Guid> LogoImage { get; set; }
        public string Schedule { get; set; }
        /// <summary>
        /// The lunch window is a pair of nullable TimeSpan values, and either end can be missing.
        /// </summary>
        public Nullable<TimeSpan> LunchTimeFrom { get; set; }
        public Nullable<TimeSpan> LunchTimeTo { get; set; }
        public Nullable<decimal> MinLunchPrice { get; set; }
        public Nullable<decimal> MaxLunchPrice { get; set; }
        public string LoyaltyDescription { get; set; }
        public Nullable<int> RubToPoint { get; set; }
        public string LoyaltyRules { get; set; }
        public string SpecialOffers { get; set; }
        public string LunchDescription { get; set; }
        public string DeliveryDescription { get; set; }
        public string PromotionDescription { get; set; }
        /// <summary>
        /// Images is a single string here, not a collection.
        /// </summary>
        public string Images { get; set; }
        public bool QrPayment { get; set; }
        public bool CardPayment { get; set; }
        /// <summary>
        /// Every row carries the same total, so any single row gives the full count; for example,
        /// 45 total rows at 20 per page gives ceiling(45/20) = 3 pages.
        /// </summary>
        public int TotalRowsCount { get; set; }
    }
}
