/*
 * A charges report row holding three decimal sums for each timestamp.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace telmeRex.MSSQL.Models
{
    public partial class GetChargesReportResult
    {
        /// <summary>
        /// The timestamp is the declared key, so two rows with the same DateTimeUtc share a key.
        /// </summary>
        [Key]
        public DateTime DateTimeUtc { get; set; }
        public decimal CompensationSum { get; set; }
        public decimal OrganizationLimitSum { get; set; }
        public decimal ResetAccumulatedCompensationSum { get; set; }
    }
}
