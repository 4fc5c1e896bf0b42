/*
 * A per-date compensation sum, keyed by UsedDate, so each date is one row.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace telmeRex.MSSQL.Models
{
    public partial class GetUsedCompensationInPeriodResult
    {
        [Key]
        public DateTime UsedDate { get; set; }
        public decimal CompensationSum { get; set; }
    }
}
