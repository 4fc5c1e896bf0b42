/*
 * Link row pairing one catering point with one accessible area, holding both ids and both
 * references.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class AccessibleArea_CateringPoint
    {
        public int CateringPointId { get; set; }
        public int AccessibleAreaId { get; set; }

        public virtual AccessibleArea AccessibleArea { get; set; }
        public virtual CateringPoint CateringPoint { get; set; }
    }
}
