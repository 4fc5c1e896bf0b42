/*
 * A join row that pairs one composing rule id with one component dish id, with navigations to both
 * ends.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class DishComposingRule_Component
    {
        public int DishComposingRuleId { get; set; }
        public int ComponentId { get; set; }
        public virtual MenuClientDishes Component { get; set; }
        public virtual DishComposingRule DishComposingRule { get; set; }
    }
}
