/*
 * Model of a staff member's current-period transaction sum keyed by StaffId, with an optional UTC
 * time.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class Staff_TransactionSum
    {
        public int StaffId { get; set; }
        public decimal CurrentPeriodTransactionSum { get; set; }
        public DateTime? DateTimeUtc { get; set; }

        public virtual Staff Staff { get; set; }
    }
}
