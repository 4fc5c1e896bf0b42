/*
 * Refund row tied to one AlfaOrders record through AlfaOrderId, with outcome fields (IsProceeded,
 * ErrorCode, ErrorMessage) and a join collection that links it to the cart items being refunded.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models;

public partial class AlfaRefundOrder
{
    public int Id { get; set; }

    public long Amount { get; set; }

    public int AlfaOrderId { get; set; }

    public bool IsProceeded { get; set; }

    public int? ErrorCode { get; set; }

    public string? ErrorMessage { get; set; }

    public short Type { get; set; }

    public DateTime? LastActivityDateUtc { get; set; }

    public virtual AlfaOrders AlfaOrder { get; set; } = null!;

    /// <summary>
    /// Starts as an empty HashSet, so join rows can be added to a new refund without a null check.
    /// </summary>
    public virtual ICollection<AlfaRefundOrder_CartItem> AlfaRefundOrder_CartItem { get; set; } = new HashSet<AlfaRefundOrder_CartItem>();
}
