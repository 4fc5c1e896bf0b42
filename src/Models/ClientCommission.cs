/*
 * Holds one commission rate for a client, limited by an optional transaction type, an optional
 * SumFrom to SumTo range, and a UTC start date with an optional end date.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class ClientCommission
    {
        public int Id { get; set; }

        public int ClientId { get; set; }

        public byte? TransactionType { get; set; }

        public decimal? SumFrom { get; set; }

        public decimal? SumTo { get; set; }

        public DateTime DateStartUtc { get; set; }

        public DateTime? DateEndUtc { get; set; }

        public decimal Commission { get; set; }

        public virtual Client Client { get; set; } = null!;
    }
}
