/*
 * Records the lunch and menu commission rates for the record identified by Id as of UpdateDate,
 * under its own HistoryId.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class ClientHistory1
    {
        public int HistoryId { get; set; }

        public int Id { get; set; }

        public DateTime UpdateDate { get; set; }

        public double CommissionLunch { get; set; }

        public double CommissionMenu { get; set; }
    }
}
