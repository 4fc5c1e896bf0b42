/*
 * Model of one history entry for a staff account, holding the balance and transaction sum with a
 * description and date. It links to the staff member and to related AlfaOrders, Refill and
 * YandexPayment rows.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class StaffAccountHistory
    {
        /// <summary>
        /// Starts the three collections empty so related rows can be added without null checks.
        /// </summary>
        public StaffAccountHistory()
        {
            this.AlfaOrders = new HashSet<AlfaOrders>();
            Refills = new HashSet<Refill>();
            YandexPayments = new HashSet<YandexPayment>();
        }

        public decimal Balance { get; set; }
        public int StaffId { get; set; }
        public string Description { get; set; }
        public DateTime Date { get; set; }
        public decimal TransactionSum { get; set; }
        public int Id { get; set; }

        public virtual Staff Staff { get; set; }
        public virtual ICollection<AlfaOrders> AlfaOrders { get; set; }
        public virtual ICollection<Refill> Refills { get; set; }
        public virtual ICollection<YandexPayment> YandexPayments { get; set; }
    }
}
