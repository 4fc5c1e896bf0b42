/*
 * A restaurant group belongs to one client and one product type. Rule products reach it through
 * AllowedRestaurant rows, and AllowedCateringPointClient rows hang off it too. Both collections
 * start empty.
 */
using System.Collections.Generic;
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Models.NewCompensation
{
    public partial class AllowedRestaurantsGroups
    {
        public AllowedRestaurantsGroups()
        {
            AllowedCateringPointClients = new HashSet<AllowedCateringPointClient>();
            AllowedRestaurants = new HashSet<AllowedRestaurant>();
        }

        public int Id { get; set; }
        public int ClientId { get; set; }
        public short ProductTypeId { get; set; }

        public virtual Client Client { get; set; }
        public virtual DicProductType ProductType { get; set; }

        public virtual ICollection<AllowedCateringPointClient> AllowedCateringPointClients { get; set; }
        public virtual ICollection<AllowedRestaurant> AllowedRestaurants { get; set; }
    }
}
