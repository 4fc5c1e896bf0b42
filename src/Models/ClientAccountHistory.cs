/*
 * Records one balance entry for a client group: the resulting Balance, the TransactionSum applied,
 * an operation type, a date and a description. Optional links point to the Transaction and User
 * involved, while ClientId is kept only as a plain id with no Client reference.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class ClientAccountHistory
    {
        public decimal Balance { get; set; }

        public int ClientId { get; set; }

        public DateTime Date { get; set; }

        public string? Description { get; set; }

        public decimal TransactionSum { get; set; }

        public int ClientGroupId { get; set; }

        public long? TransactionId { get; set; }

        public short OperationType { get; set; }

        public int? UserId { get; set; }

        public virtual ClientGroup ClientGroup { get; set; } = null!;

        public virtual Transaction? Transaction { get; set; }

        public virtual User? User { get; set; }
    }
}
