/*
 * A query result row for one order, with restaurant id, name and legal entity, creation time and
 * customer phone.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace telmeRex.MSSQL.Models
{
    public partial class GetJoinDeliveryOrdersInPeriodResult
    {
        /// <summary>
        /// OrderId is the declared key, so each order maps to one row.
        /// </summary>
        [Key]
        public int OrderId { get; set; }
        public int RestaurantId { get; set; }
        public string RestaurantName { get; set; }
        public string RestaurantLegalEntity { get; set; }
        public DateTime CreatedUtc { get; set; }
        public string CustomerPhone { get; set; }

        /// <summary>
        /// Dishes is annotated as nullable, so a row may carry no dish text.
        /// </summary>
        public string? Dishes { get; set; }
    }
}
