/*
 * Row joining one rule product to one allowed restaurant group, with both references and its own
 * IsDeleted flag.
 */
namespace telmeRex.MSSQL.Models.NewCompensation
{
    public partial class AllowedRestaurant
    {
        public int Id { get; set; }
        public int RuleProductId { get; set; }
        public int RestaurantGroupId { get; set; }
        public bool IsDeleted { get; set; }

        public virtual AllowedRestaurantsGroups RestaurantGroup { get; set; }
        public virtual RuleProduct RuleProduct { get; set; }
    }
}
