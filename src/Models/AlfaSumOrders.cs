/*
 * Links two AlfaOrders rows, AlfaOrderId to AlfaOrder and SumOrderId to SumOrder, under its own
 * long Id.
 */
namespace telmeRex.MSSQL.Models;

public partial class AlfaSumOrders
{
    public long Id { get; set; }

    public int SumOrderId { get; set; }

    public int AlfaOrderId { get; set; }

    public virtual AlfaOrders AlfaOrder { get; set; } = null!;

    public virtual AlfaOrders SumOrder { get; set; } = null!;
}
