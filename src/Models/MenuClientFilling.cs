/*
 * A row that places one dish under one category in one client menu. It has a Guid Id, a disabled
 * flag and a nullable deletion time.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class MenuClientFilling
    {
        public Guid Id { get; set; }
        public int MenuClientId { get; set; }
        public int DishId { get; set; }
        public int CategoryId { get; set; }
        public bool IsDisabled { get; set; }
        public DateTime? DeletedDateUtc { get; set; }

        public virtual MenuClient MenuClient { get; set; }
        public virtual MenuClientDishes MenuClientDish { get; set; }
        public virtual DicDishesCategory MenuClientDishCategory { get; set; }
    }
}
