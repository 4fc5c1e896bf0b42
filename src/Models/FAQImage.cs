/*
 * An image file name attached to one FAQ item through ItemId and the Item navigation.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class FAQImage
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public int ItemId { get; set; }

        public virtual FAQItem Item { get; set; }
    }
}
