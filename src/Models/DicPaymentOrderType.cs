/*
 * A payment order type lookup keyed by a byte Id, listing its PaymentOrders and User_CateringPoint
 * rows in two collections the constructor creates empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DicPaymentOrderType
    {
        public DicPaymentOrderType()
        {
            PaymentOrders = new HashSet<PaymentOrder>();
            User_CateringPoint = new HashSet<User_CateringPoint>();
        }

        public byte Id { get; set; }
        public string Type { get; set; }

        public virtual ICollection<PaymentOrder> PaymentOrders { get; set; }
        public virtual ICollection<User_CateringPoint> User_CateringPoint { get; set; }
    }
}
