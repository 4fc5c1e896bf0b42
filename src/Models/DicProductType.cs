/*
 * A product type lookup keyed by a short id. It lists the allowed catering point clients, catering
 * point products, special offer types, rule products and allowed restaurant groups of that type.
 * The constructor creates all five collections empty.
 */
using System.Collections.Generic;
using telmeRex.MSSQL.Models.NewCompensation;

namespace telmeRex.MSSQL.Models
{
    public class DicProductType
    {
        public DicProductType()
        {
            AllowedCateringPointClients = new HashSet<AllowedCateringPointClient>();
            CateringPoint_Product = new HashSet<CateringPoint_Product>();
            DicSpecialOfferTypes = new HashSet<DicSpecialOfferType>();
            RuleProducts = new HashSet<RuleProduct>();
            AllowedRestaurantsGroups = new HashSet<AllowedRestaurantsGroups>();
        }

        /// <summary>
        /// The key is spelled id in lower case. DicSpecialOfferType.ProductTypeId points to it as a
        /// nullable short.
        /// </summary>
        public short id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<AllowedCateringPointClient> AllowedCateringPointClients { get; set; }
        public virtual ICollection<CateringPoint_Product> CateringPoint_Product { get; set; }
        public virtual ICollection<DicSpecialOfferType> DicSpecialOfferTypes { get; set; }
        public virtual ICollection<RuleProduct> RuleProducts { get; set; }
        public virtual ICollection<AllowedRestaurantsGroups> AllowedRestaurantsGroups { get; set; }
    }
}
