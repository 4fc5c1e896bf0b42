/*
 * Defines one dish-composing rule: a named rule with a quantity and a sort order, which can be
 * nested under another rule through PadentId. Padent points to the parent rule, and InversePadent
 * holds the rules that point back to this one. The rule is linked to component dishes and to
 * dishes through two join entities.
 */
using System;
using System.Collections.Generic;
namespace telmeRex.MSSQL.Models
{
    public partial class DishComposingRule
    {
        public DishComposingRule()
        {
            this.DishComposingRule_Component = new HashSet<DishComposingRule_Component>();
            this.Dish_DishComposingRule = new HashSet<Dish_DishComposingRule>();
            // All three collections start empty, so a new instance can have rows added without a
            // null check until a setter replaces them.
            InversePadent = new HashSet<DishComposingRule>();
        }
        public int Id { get; set; }
        public Nullable<int> PadentId { get; set; }
        public string Name { get; set; }
        public int Quantity { get; set; }
        public int SortOrder { get; set; }
        public virtual DishComposingRule Padent { get; set; }
        public virtual ICollection<DishComposingRule_Component> DishComposingRule_Component { get; set; }
        public virtual ICollection<Dish_DishComposingRule> Dish_DishComposingRule { get; set; }
        public virtual ICollection<DishComposingRule> InversePadent { get; set; }
    }
}
