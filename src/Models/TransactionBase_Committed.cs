/*
 * A dependent record, keyed by TransactionBaseId, that stores an optional commit time for one
 * TransactionBase.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class TransactionBase_Committed
    {
        public TransactionBase_Committed()
        {
        }

        public long TransactionBaseId { get; set; }
        public DateTime? CommittedUtc { get; set; }

        public virtual TransactionBase TransactionBase { get; set; }
    }
}
