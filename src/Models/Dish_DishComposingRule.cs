/*
 * A join row that attaches a composing rule to a dish, with navigations to the MenuClientDishes
 * and DishComposingRule ends.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class Dish_DishComposingRule
    {
        public int DishId { get; set; }
        public int DishComposingRuleId { get; set; }

        public virtual MenuClientDishes Dish { get; set; }
        public virtual DishComposingRule DishComposingRule { get; set; }
    }
}
