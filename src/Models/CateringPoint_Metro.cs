/*
 * Pairs a catering point with a city metro entry through both ids and both references.
 */
namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_Metro
{
    public int CateringPointId { get; set; }

    public int MetroId { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }

    public virtual DicCityMetro Metro { get; set; }
}
