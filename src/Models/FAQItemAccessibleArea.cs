/*
 * A link row with its own Id that ties one FAQ item to one accessible area.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class FAQItemAccessibleArea
    {
        public int Id { get; set; }
        public int ItemId { get; set; }
        public int AccessibleAreaId { get; set; }

        public virtual AccessibleArea AccessibleArea { get; set; }
        public virtual FAQItem Item { get; set; }
    }
}
