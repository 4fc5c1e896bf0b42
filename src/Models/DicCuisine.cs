/*
 * Named cuisine entry; catering points reference it through CateringPoint_Cuisine link rows, which
 * begin as an empty set.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class DicCuisine
    {
        public DicCuisine()
        {
            CateringPoint_Cuisine = new HashSet<CateringPoint_Cuisine>();
        }

        public int Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<CateringPoint_Cuisine> CateringPoint_Cuisine { get; set; }
    }
}
