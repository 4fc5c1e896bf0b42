/*
 * Bound card created from one AlfaOrders record and optionally linked to a Staff and a Client,
 * with an IsDeleted flag plus deletion date and an optional single AlfaUnbindOrder.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class BindingCard
{
    public int Id { get; set; }

    public string PAN { get; set; } = null!;

    public string Expiration { get; set; } = null!;

    public int AlfaOrderId { get; set; }

    public int? StaffId { get; set; }

    public DateTime CreatedUtc { get; set; }

    public bool IsDeleted { get; set; }

    /// <summary>
    /// Nullable here, while AlfaUnbindOrder.BindingId is a required string.
    /// </summary>
    public string? BindingId { get; set; }

    public DateTime? DateDeletedUtc { get; set; }

    public int? ClientId { get; set; }

    public string? AlfaClientId { get; set; }

    public virtual AlfaOrders AlfaOrder { get; set; } = null!;

    public virtual Client? Client { get; set; }

    public virtual Staff? Staff { get; set; }

    public virtual AlfaUnbindOrder? AlfaUnbindOrder { get; set; }
}
