/*
 * Order details inside an operation report, reusing the model's status and type enums.
 */
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Dtos.Operations;

public class OrderStaffDto
{
    public int Id { get; set; }

    /// <summary>
    /// Filled from the order's DiscountSum.
    /// </summary>
    public decimal? Discount { get; set; }

    public DateTime OrderTimeUtc { get; set; }

    public DateTime? EstimatedDeliveryOrderDateTimeUtc { get; set; }

    public DicOrderStaffStatus Status { get; set; }

    public DicOrderType Type { get; set; }

    public string DeliveryAddress { get; set; }

    public byte? Entrance { get; set; }

    public short? Floor { get; set; }

    public short? Apartment { get; set; }

    /// <summary>
    /// Holds only menu entries whose IsDeleted is false, so an order whose entries are all deleted
    /// gets an empty sequence, not null.
    /// </summary>
    public IEnumerable<DishDto> Dishes { get; set; }
}
