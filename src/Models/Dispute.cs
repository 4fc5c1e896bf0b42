/*
 * Records a dispute: its subject, the user who opened it and when (UTC), and optionally who closed
 * it and when. It links to orders through OrderStaff_Dispute rows, and that collection starts
 * empty.
 */
using System;
using System.Collections.Generic;
namespace telmeRex.MSSQL.Models
{
    public partial class Dispute
    {
        public Dispute()
        {
            this.OrderStaff_Dispute = new HashSet<OrderStaff_Dispute>();
        }
        public int Id { get; set; }
        public string Subject { get; set; }
        public int OpenedBy { get; set; }
        public DateTime OpenTimeUtc { get; set; }
        /// <summary>
        /// Both close fields are nullable, unlike the required open pair.
        /// </summary>
        public Nullable<int> ClosedBy { get; set; }
        public Nullable<DateTime> CloseTimeUtc { get; set; }
        public virtual User ClosedByNavigation { get; set; }
        public virtual User OpenedByNavigation { get; set; }
        public virtual ICollection<OrderStaff_Dispute> OrderStaff_Dispute { get; set; }
    }
}
