/*
 * Holds the last start and last update times of a named row in UTC; the next start time is
 * nullable and may be unset.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class Actualizer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime LastUpdateDateTimeUtc { get; set; }
        public DateTime? NextStartDateTimeUtc { get; set; }
        public DateTime LastStartDateTimeUtc { get; set; }
    }
}
