/*
 * A named FAQ category with an email, an OrderId and a deletion flag. It owns FAQ items and
 * support messages through two collections, and both start empty.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class FAQCategory
    {
        public FAQCategory()
        {
            FAQItems = new HashSet<FAQItem>();
            SupportMessages = new HashSet<SupportMessage>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public int OrderId { get; set; }
        public bool IsDeleted { get; set; }
        public string Email { get; set; }

        public virtual ICollection<FAQItem> FAQItems { get; set; }
        public virtual ICollection<SupportMessage> SupportMessages { get; set; }
    }
}
