/*
 * One product type within a rule, with the restaurant groups allowed for it listed as
 * AllowedRestaurant rows. ProductTypeId is a short from DicProductType, as in the Products enum,
 * so its values line up with client products.
 */
using System.Collections.Generic;
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Models.NewCompensation
{
    public partial class RuleProduct
    {
        public RuleProduct()
        {
            AllowedRestaurants = new HashSet<AllowedRestaurant>();
        }

        public int Id { get; set; }
        public int RuleId { get; set; }
        public short ProductTypeId { get; set; }
        public bool IsDeleted { get; set; }

        public virtual DicProductType ProductType { get; set; }
        public virtual Rule Rule { get; set; }

        public virtual ICollection<AllowedRestaurant> AllowedRestaurants { get; set; }
    }
}
