/*
 * An accessible area holds only its Id. It is tied to catering points, clients, FAQ items and
 * users through collections of link rows, and it also owns collections of settings and
 * transactions.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class AccessibleArea
    {
        /// <summary>
        /// All six collections start empty rather than null, so links can be added to a new area
        /// before anything is loaded.
        /// </summary>
        public AccessibleArea()
        {
            AccessibleArea_CateringPoint = new HashSet<AccessibleArea_CateringPoint>();
            AccessibleArea_Client = new HashSet<AccessibleArea_Client>();
            FAQItemAccessibleAreas = new HashSet<FAQItemAccessibleArea>();
            Settings = new HashSet<Setting>();
            Transactions = new HashSet<Transaction>();
            User_AccessibleArea = new HashSet<User_AccessibleArea>();
        }

        public int Id { get; set; }

        public virtual ICollection<AccessibleArea_CateringPoint> AccessibleArea_CateringPoint { get; set; }
        public virtual ICollection<AccessibleArea_Client> AccessibleArea_Client { get; set; }
        public virtual ICollection<FAQItemAccessibleArea> FAQItemAccessibleAreas { get; set; }
        public virtual ICollection<Setting> Settings { get; set; }
        public virtual ICollection<Transaction> Transactions { get; set; }
        public virtual ICollection<User_AccessibleArea> User_AccessibleArea { get; set; }
    }
}
