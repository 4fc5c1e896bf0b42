/*
 * Keeps a snapshot of a client group's name, MinBalance, DebtDaysCount and contract id as of
 * DateTimeUtc, keyed by its own long Id and linked back to the ClientGroup.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class ClientGroupHistory
    {
        public long Id { get; set; }

        public int ClientGroupId { get; set; }

        public string Name { get; set; } = null!;

        public decimal MinBalance { get; set; }

        public int DebtDaysCount { get; set; }

        public string? ContractId_1C { get; set; }
        public DateTime DateTimeUtc { get; set; }

        public virtual ClientGroup ClientGroup { get; set; } = null!;
    }
}
