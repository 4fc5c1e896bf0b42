/*
 * A special offer type with a name and an image string, optionally tied to a DicProductType. It
 * lists its CateringPoint_SpecialOffers in a set the constructor creates empty.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DicSpecialOfferType
    {
        public DicSpecialOfferType()
        {
            CateringPoint_SpecialOffers = new HashSet<CateringPoint_SpecialOffers>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        /// <summary>
        /// ProductTypeId is nullable, so an offer type may have no product type, and ProductType
        /// then has nothing to resolve to.
        /// </summary>
        public short? ProductTypeId { get; set; }

        public virtual DicProductType ProductType { get; set; }
        public virtual ICollection<CateringPoint_SpecialOffers> CateringPoint_SpecialOffers { get; set; }
    }
}
