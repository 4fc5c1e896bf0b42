/*
 * Pairs a catering point with a tag; each row holds both ids and both references.
 */
namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_Tag
{
    public int CateringPointId { get; set; }

    public int TagId { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }

    public virtual DicCateringPointTag Tag { get; set; }
}
