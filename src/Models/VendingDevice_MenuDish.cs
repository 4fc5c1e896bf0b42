/*
 * Link row with its own Id placing one MenuClientDishes entry on one vending device menu.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class VendingDevice_MenuDish
    {
        public int Id { get; set; }
        public int VendingDevice_MenuId { get; set; }
        public int MenuClientDishesId { get; set; }

        public virtual MenuClientDishes MenuClientDishes { get; set; }
        public virtual VendingDevice_Menu VendingDevice_Menu { get; set; }
    }
}
