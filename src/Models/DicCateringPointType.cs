/*
 * A type lookup keyed by a short Id with a name, listing the CateringPoints of that type in a
 * collection the constructor creates empty.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DicCateringPointType
    {
        public DicCateringPointType()
        {
            CateringPoints = new HashSet<CateringPoint>();
        }

        public short Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<CateringPoint> CateringPoints { get; set; }
    }
}
