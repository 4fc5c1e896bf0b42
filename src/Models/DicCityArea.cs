/*
 * City area entry belonging to one city by CityId; catering points point to it through
 * CateringPoint_Area link rows, which start as an empty set.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class DicCityArea
    {
        public DicCityArea()
        {
            CateringPoint_Area = new HashSet<CateringPoint_Area>();
        }

        public int Id { get; set; }
        public int CityId { get; set; }

        public virtual DicCity City { get; set; }

        public virtual ICollection<CateringPoint_Area> CateringPoint_Area { get; set; }
    }
}
