/*
 * Links a catering point to a message by id, with its own long Id and references to both.
 */
namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_Comment
{
    public long Id { get; set; }

    public int CateringPointId { get; set; }

    public long MessageId { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }

    public virtual Message Message { get; set; }
}
