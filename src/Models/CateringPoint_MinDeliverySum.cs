/*
 * Stores a required decimal minimum delivery sum for one catering point and client pair, with an
 * IsDeleted flag.
 */
namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_MinDeliverySum
{
    public int Id { get; set; }

    public int CateringPointId { get; set; }

    public int ClientId { get; set; }

    public decimal MinDeliverySum { get; set; }

    public bool IsDeleted { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }

    public virtual Client Client { get; set; }
}
