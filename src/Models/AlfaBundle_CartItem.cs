/*
 * Link row with its own Id joining one bundle to one cart item, both by ids and by references.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class AlfaBundle_CartItem
    {
        public int Id { get; set; }
        public int AlfaBundleId { get; set; }
        public int AlfaCartItemId { get; set; }

        public virtual AlfaBundle AlfaBundle { get; set; }
        public virtual AlfaCartItem AlfaCartItem { get; set; }
    }
}
