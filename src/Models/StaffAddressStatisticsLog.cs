/*
 * Model of a log row holding free text with an optional statistics date.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class StaffAddressStatisticsLog
    {
        public int Id { get; set; }
        public DateTime? StatDate { get; set; }
        public string TextLog { get; set; }
    }
}
