/*
 * Turns one product type on or off for a catering point through IsEnabled, holding both ids and
 * both references.
 */
namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_Product
{
    public int CateringPointId { get; set; }

    public short ProductTypeId { get; set; }

    public bool IsEnabled { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }

    public virtual DicProductType ProductType { get; set; }
}
