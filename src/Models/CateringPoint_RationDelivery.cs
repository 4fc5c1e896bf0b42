/*
 * Holds contact, phone and description text for a catering point's ration delivery, each a string
 * that may be null.
 */
namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_RationDelivery
{
    public int Id { get; set; }

    public int CateringPointId { get; set; }

    public string Contact { get; set; }

    public string Phones { get; set; }

    public string Description { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }
}
