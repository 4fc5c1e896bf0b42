/*
 * A result row holding a rating count and a rating average; both are nullable.
 */
using System;
namespace telmeRex.MSSQL.Models
{
    public partial class GetCateringPointRating_Result
    {
        public Nullable<int> RatingCount { get; set; }
        public Nullable<double> RatingAverage { get; set; }
    }
}
