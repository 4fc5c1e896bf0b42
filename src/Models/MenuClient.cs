/*
 * A menu for one catering point on a MenuDate, optionally for one client. It holds a name, a type,
 * availability and deletion flags, creation and optional update audit data, and a decimal
 * MedianPrices. Dishes reach it through MenuClient_MenuClientDishes and MenuClientFilling rows.
 * MenuClient_DisabledDishesHistory rows record each dish's IsDisabled value with who set it and
 * when, and jobs link to the menu through Job_MenuClient.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class MenuClient
    {
        /// <summary>
        /// HashSet is fully qualified because only System is imported. All four collections start
        /// empty.
        /// </summary>
        public MenuClient()
        {
            this.Job_MenuClient = new System.Collections.Generic.HashSet<Job_MenuClient>();
            this.MenuClient_DisabledDishesHistory = new System.Collections.Generic.HashSet<MenuClient_DisabledDishesHistory>();
            this.MenuClient_MenuClientDishes = new System.Collections.Generic.HashSet<MenuClient_MenuClientDishes>();
            this.MenuClientFilling = new System.Collections.Generic.HashSet<MenuClientFilling>();
        }

        public int Id { get; set; }
        /// <summary>
        /// ClientId is nullable, so a menu with no client is tied only to its catering point.
        /// </summary>
        public int? ClientId { get; set; }
        public int CateringPointId { get; set; }
        public DateTime MenuDate { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedUtc { get; set; }
        public string Name { get; set; }
        public bool IsDeleted { get; set; }
        public int? UpdatedBy { get; set; }
        public DateTime? UpdatedUtc { get; set; }
        public int Type { get; set; }
        public bool IsAvailable { get; set; }
        /// <summary>
        /// MedianPrices is a stored value; nothing in this class computes it from the dishes.
        /// </summary>
        public decimal MedianPrices { get; set; }

        public virtual CateringPoint CateringPoint { get; set; }
        public virtual Client Client { get; set; }
        public virtual User CreatedByNavigation { get; set; }
        public virtual System.Collections.Generic.ICollection<Job_MenuClient> Job_MenuClient { get; set; }
        public virtual System.Collections.Generic.ICollection<MenuClient_DisabledDishesHistory> MenuClient_DisabledDishesHistory { get; set; }
        public virtual System.Collections.Generic.ICollection<MenuClient_MenuClientDishes> MenuClient_MenuClientDishes { get; set; }
        public virtual System.Collections.Generic.ICollection<MenuClientFilling> MenuClientFilling { get; set; }
    }
}
