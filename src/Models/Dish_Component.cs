/*
 * A join row that pairs two MenuClientDishes rows, one as the dish and one as its component.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class Dish_Component
    {
        public int DishId { get; set; }
        public int ComponentId { get; set; }
        public virtual MenuClientDishes Component { get; set; }
        public virtual MenuClientDishes Dish { get; set; }
    }
}
