/*
 * Stores the content lines of a delivery menu as a tree. Each row belongs to a DeliveryMenu and
 * may point to a parent row of the same type. The constructor creates the child set
 * InverseContentParent empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DeliveryMenuContent
    {
        public DeliveryMenuContent()
        {
            InverseContentParent = new HashSet<DeliveryMenuContent>();
        }

        public int Id { get; set; }
        public int DeliveryMenuId { get; set; }
        /// <summary>
        /// This is null for a top-level row. Otherwise it is the Id of the parent
        /// DeliveryMenuContent, exposed as ContentParent, and that parent's InverseContentParent
        /// lists this row.
        /// </summary>
        public Nullable<int> ContentParentId { get; set; }
        public string NameContent { get; set; }
        public bool IsDeleted { get; set; }
        public System.DateTime CreatedUtc { get; set; }

        public Nullable<System.DateTime> UpdatedUtc { get; set; }

        public int CreatedBy { get; set; }

        public Nullable<int> UpdatedBy { get; set; }

        public virtual DeliveryMenuContent ContentParent { get; set; }
        public virtual User CreatedByNavigation { get; set; }

        public virtual DeliveryMenu DeliveryMenu { get; set; }

        public virtual User UpdatedByNavigation { get; set; }
        public virtual ICollection<DeliveryMenuContent> InverseContentParent { get; set; }
    }
}
