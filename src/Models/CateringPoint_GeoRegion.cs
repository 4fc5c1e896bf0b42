/*
 * Pairs a catering point with a geo region; each row holds both ids and both references.
 */
namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_GeoRegion
{
    public int CateringPointId { get; set; }

    public int GeoRegionId { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }

    public virtual GeoRegion GeoRegion { get; set; }
}
