/*
 * Metro entry within one city by CityId, linked to catering points through CateringPoint_Metro
 * rows, which the constructor starts as an empty set.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class DicCityMetro
    {
        public DicCityMetro()
        {
            CateringPoint_Metro = new HashSet<CateringPoint_Metro>();
        }

        public int Id { get; set; }
        public int CityId { get; set; }

        public virtual DicCity City { get; set; }

        public virtual ICollection<CateringPoint_Metro> CateringPoint_Metro { get; set; }
    }
}
