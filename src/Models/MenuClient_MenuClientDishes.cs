/*
 * A link row that puts a dish on a client menu, with a disabled flag and a nullable deletion time.
 * It has no Id of its own, only the two ids.
 */
using System;
namespace telmeRex.MSSQL.Models
{
    public partial class MenuClient_MenuClientDishes
    {
        public int MenuClientId { get; set; }
        public int MenuClientDishId { get; set; }
        public bool IsDisabled { get; set; }
        public Nullable<DateTime> DeletedDateUtc { get; set; }
        public virtual MenuClient MenuClient { get; set; }
        public virtual MenuClientDishes MenuClientDish { get; set; }
    }
}
