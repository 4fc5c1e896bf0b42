/*
 * Join row linking one AlfaRefundOrder to one AlfaCartItem; both keys are non-nullable ints, so
 * every row must name both sides.
 */
namespace telmeRex.MSSQL.Models;

public partial class AlfaRefundOrder_CartItem
{
    public int Id { get; set; }

    public int AlfaRefundOrderId { get; set; }

    public int AlfaCartItemId { get; set; }

    public virtual AlfaCartItem AlfaCartItem { get; set; } = null!;

    public virtual AlfaRefundOrder AlfaRefundOrder { get; set; } = null!;
}
