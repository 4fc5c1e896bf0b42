/*
 * Named tag dictionary entry; catering points attach to it through CateringPoint_Tag link rows,
 * which the constructor starts as an empty set.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class DicCateringPointTag
    {
        public DicCateringPointTag()
        {
            CateringPoint_Tag = new HashSet<CateringPoint_Tag>();
        }

        public int Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<CateringPoint_Tag> CateringPoint_Tag { get; set; }
    }
}
