/*
 * Stores a client's Balance within a client group, with a byte-array Version, an optional
 * NegativeBalanceDate, and required references to both the Client and the ClientGroup.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class ClientAccount
    {
        public decimal Balance { get; set; }
        public int ClientId { get; set; }
        public byte[] Version { get; set; } = null!;
        public DateTime? NegativeBalanceDate { get; set; }
        public int ClientGroupId { get; set; }

        public virtual Client Client { get; set; } = null!;
        public virtual ClientGroup ClientGroup { get; set; } = null!;
    }
}
