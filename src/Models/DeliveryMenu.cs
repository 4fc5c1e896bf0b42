/*
 * Describes one delivery menu position at a catering point: its name, price, whether it is a
 * complex, the weekdays it applies to, and audit fields for the creating and updating users. Its
 * contents are held in DeliveryMenuContents, a set the constructor creates empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DeliveryMenu
    {
        public DeliveryMenu()
        {
            DeliveryMenuContents = new HashSet<DeliveryMenuContent>();
        }

        public int Id { get; set; }
        public string NamePosition { get; set; }
        public decimal Price { get; set; }
        public bool IsComplex { get; set; }
        /// <summary>
        /// There is one flag per weekday, and the seven are independent, so any combination can be
        /// stored, including none.
        /// </summary>
        public bool IsMonday { get; set; }
        public bool IsTuesday { get; set; }
        public bool IsWednesday { get; set; }
        public bool IsThursday { get; set; }
        public bool IsFriday { get; set; }
        public bool IsSaturday { get; set; }
        public bool IsSunday { get; set; }
        public int CateringPointId { get; set; }

        public System.DateTime CreatedUtc { get; set; }

        public Nullable<System.DateTime> UpdatedUtc { get; set; }

        public int CreatedBy { get; set; }

        /// <summary>
        /// UpdatedBy and UpdatedUtc are nullable, while CreatedBy and CreatedUtc are required. The
        /// two user ids resolve through CreatedByNavigation and UpdatedByNavigation.
        /// </summary>
        public Nullable<int> UpdatedBy { get; set; }

        public string Descriprion { get; set; }

        public bool IsDeleted { get; set; }

        public virtual CateringPoint CateringPoint { get; set; }
        public virtual User CreatedByNavigation { get; set; }
        public virtual User UpdatedByNavigation { get; set; }
        public virtual ICollection<DeliveryMenuContent> DeliveryMenuContents { get; set; }
    }
}
