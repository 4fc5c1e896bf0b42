/*
 * Pairs a catering point with a cuisine; each row holds both ids and both references.
 */
namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_Cuisine
{
    public int CateringPointId { get; set; }

    public int CuisineId { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }

    public virtual DicCuisine Cuisine { get; set; }
}
