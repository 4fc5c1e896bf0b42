/*
 * A history row that records a dish's IsDisabled value in one menu, with the user who set it and
 * the UTC time. Each row has its own Id, so one dish can have many entries.
 */
using System;
namespace telmeRex.MSSQL.Models
{
    public partial class MenuClient_DisabledDishesHistory
    {
        public int Id { get; set; }
        public int MenuClientId { get; set; }
        public int MenuClientDishId { get; set; }
        public bool IsDisabled { get; set; }
        public int UpdatedBy { get; set; }
        public DateTime DateTimeUtc { get; set; }
        public virtual MenuClient MenuClient { get; set; }
        public virtual MenuClientDishes MenuClientDish { get; set; }
        public virtual User UpdatedByNavigation { get; set; }
    }
}
