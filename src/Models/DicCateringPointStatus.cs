/*
 * A status lookup keyed by a short Id and shared by two entity types. Both CateringPoint and
 * CateringPoint1 rows reference it, through two collections that the constructor creates empty.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DicCateringPointStatus
    {
        public DicCateringPointStatus()
        {
            CateringPoint1 = new HashSet<CateringPoint1>();

            CateringPoints = new HashSet<CateringPoint>();
        }

        public short Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<CateringPoint1> CateringPoint1 { get; set; }

        public virtual ICollection<CateringPoint> CateringPoints { get; set; }
    }
}
