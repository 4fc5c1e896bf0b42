/*
 * Stores one phone string for a catering point, with a reference back to it.
 */
namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_JoinDeliveryPhone
{
    public int CateringPointId { get; set; }

    public string Phone { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }
}
