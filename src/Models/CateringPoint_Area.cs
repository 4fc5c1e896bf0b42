/*
 * Links one catering point to one city area by pairing their ids with matching references.
 */
namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_Area
{
    public int CateringPointId { get; set; }

    public int AreaId { get; set; }

    public virtual DicCityArea Area { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }
}
