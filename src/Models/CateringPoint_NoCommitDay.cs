/*
 * Records a day-off value, stored as a short, for a catering point, with its own Id and an
 * IsDeleted flag.
 */
namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_NoCommitDay
{
    public int Id { get; set; }

    public int CateringPointId { get; set; }

    public short DayOff { get; set; }

    public bool IsDeleted { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }
}
