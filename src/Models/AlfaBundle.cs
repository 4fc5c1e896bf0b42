/*
 * A bundle stores a customer email and phone and groups cart items through AlfaBundle_CartItem
 * link rows, which the constructor starts as an empty set.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class AlfaBundle
    {
        public AlfaBundle()
        {
            AlfaBundle_CartItem = new HashSet<AlfaBundle_CartItem>();
        }

        public int Id { get; set; }
        public string CustomerEmail { get; set; }
        public string CustomerPhone { get; set; }

        public virtual ICollection<AlfaBundle_CartItem> AlfaBundle_CartItem { get; set; }
    }
}
