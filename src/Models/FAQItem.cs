/*
 * An FAQ entry inside one category. It holds a short title, a title, text, an OrderId and a
 * deletion flag, plus creation and optional update audit data in UTC, each pointing to a User.
 * Images, accessible-area links and role links hang off it in three collections, and all three
 * start empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class FAQItem
    {
        public FAQItem()
        {
            FAQImages = new HashSet<FAQImage>();
            FAQItemAccessibleAreas = new HashSet<FAQItemAccessibleArea>();
            FAQItemRoles = new HashSet<FAQItemRole>();
        }

        public int Id { get; set; }
        public int CategoryId { get; set; }
        public string ShortTitle { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// CreatedBy and CreatedDateUtc are required, and CreatedBy resolves through
        /// CreatedByNavigation.
        /// </summary>
        public int CreatedBy { get; set; }
        public DateTime CreatedDateUtc { get; set; }
        /// <summary>
        /// The update pair is nullable and pairs with UpdatedByNavigation, so an item with no
        /// recorded update has null in both.
        /// </summary>
        public int? UpdatedBy { get; set; }
        public DateTime? UpdatedDateUtc { get; set; }
        public int OrderId { get; set; }
        public bool IsDeleted { get; set; }

        public virtual FAQCategory Category { get; set; }
        public virtual User CreatedByNavigation { get; set; }
        public virtual User UpdatedByNavigation { get; set; }
        public virtual ICollection<FAQImage> FAQImages { get; set; }
        public virtual ICollection<FAQItemAccessibleArea> FAQItemAccessibleAreas { get; set; }
        public virtual ICollection<FAQItemRole> FAQItemRoles { get; set; }
    }
}
