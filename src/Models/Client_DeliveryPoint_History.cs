/*
 * Records one dated history entry for a Client_DeliveryPoint, holding its IsDeleted state at
 * HistoryDateTime.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public class Client_DeliveryPoint_History
    {
        public int Id { get; set; }
        public int Client_DeliveryPoint_Id { get; set; }
        public DateTime HistoryDateTime { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>
        /// This navigation is reached through Client_DeliveryPoint_Id; the trailing underscore is
        /// part of its name.
        /// </summary>
        public virtual Client_DeliveryPoint Client_DeliveryPoint_ { get; set; }
    }
}
