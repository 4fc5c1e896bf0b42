/*
 * A dish on client menus. It holds a price, a code, a name, a category, weight and composition
 * text, nutrition values as strings, a comment, an optional image Guid, an exclusion flag and a
 * bar code. It is the hub of the menu graph: menus reach it through MenuClient_MenuClientDishes
 * and MenuClientFilling, orders through OrderStaffMenus, vending devices through
 * VendingDevice_MenuDish, and images through MenuClientDishes_Image. Dish composition uses it on
 * both sides: Dish_Component rows name it as dish or as component, and composing rules link it as
 * a component or as the dish.
 */
using System;
using System.Collections.Generic;
namespace telmeRex.MSSQL.Models
{
    public partial class MenuClientDishes
    {
        /// <summary>
        /// All ten collections start empty, so graph-building code can add rows to a new dish
        /// directly.
        /// </summary>
        public MenuClientDishes()
        {
            this.DishComposingRule_Component = new HashSet<DishComposingRule_Component>();
            // There are two Dish_Component collections, one for each of that entity's
            // MenuClientDishes navigations, Dish and Component. Adding a row to the wrong one
            // reverses which dish is the part.
            Dish_ComponentComponent = new HashSet<Dish_Component>();
            Dish_ComponentDish = new HashSet<Dish_Component>();
            // DishComposingRule_Component rows name this dish as a rule's component, while
            // Dish_DishComposingRule rows attach rules to it as the dish.
            this.Dish_DishComposingRule = new HashSet<Dish_DishComposingRule>();
            this.MenuClientDishes_Image = new HashSet<MenuClientDishes_Image>();
            this.MenuClient_DisabledDishesHistory = new HashSet<MenuClient_DisabledDishesHistory>();
            this.MenuClient_MenuClientDishes = new HashSet<MenuClient_MenuClientDishes>();
            this.MenuClientFilling = new HashSet<MenuClientFilling>();
            OrderStaffMenus = new HashSet<OrderStaffMenu>();
            this.VendingDevice_MenuDish = new HashSet<VendingDevice_MenuDish>();
        }
        public int Id { get; set; }
        public decimal Price { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedUtc { get; set; }
        public string DishCode { get; set; }
        public string DishName { get; set; }
        public int DishCategoryId { get; set; }
        public string DishWeight { get; set; }
        public string DishConsist { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// Weight and nutrition values are strings, so any arithmetic on them needs parsing first.
        /// </summary>
        public string DishProteins { get; set; }
        public string DishFats { get; set; }
        public string DishCarbohydrates { get; set; }
        public string DishCalories { get; set; }
        public string DishComment { get; set; }
        /// <summary>
        /// ImageId is a nullable Guid, separate from the int-keyed FileStore images reached through
        /// MenuClientDishes_Image.
        /// </summary>
        public Nullable<Guid> ImageId { get; set; }
        public bool IsExcluded { get; set; }
        public string BarCode { get; set; }
        public virtual DicDishesCategory DishCategory { get; set; }
        public virtual ICollection<DishComposingRule_Component> DishComposingRule_Component { get; set; }
        public virtual ICollection<Dish_Component> Dish_ComponentComponent { get; set; }
        public virtual ICollection<Dish_Component> Dish_ComponentDish { get; set; }
        public virtual ICollection<Dish_DishComposingRule> Dish_DishComposingRule { get; set; }
        public virtual ICollection<MenuClientDishes_Image> MenuClientDishes_Image { get; set; }
        public virtual ICollection<MenuClient_DisabledDishesHistory> MenuClient_DisabledDishesHistory { get; set; }
        public virtual ICollection<MenuClient_MenuClientDishes> MenuClient_MenuClientDishes { get; set; }
        public virtual ICollection<MenuClientFilling> MenuClientFilling { get; set; }
        public virtual ICollection<OrderStaffMenu> OrderStaffMenus { get; set; }
        public virtual ICollection<VendingDevice_MenuDish> VendingDevice_MenuDish { get; set; }
    }
}
