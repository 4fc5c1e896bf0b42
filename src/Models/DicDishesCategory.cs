/*
 * A dish category belonging to a catering point, ordered by SortOrder and arranged as a tree
 * through ParentId. Each category has a name, code and description, an optional discount, and
 * flags for lunch, exclusion and deletion. It also holds its weekday schedules and the dishes and
 * fillings filed under it. The constructor creates all four collections empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DicDishesCategory
    {
        public DicDishesCategory()
        {
            DicDishesCategory_Schedule = new HashSet<DicDishesCategory_Schedule>();

            InverseParent = new HashSet<DicDishesCategory>();
            MenuClientDishes = new HashSet<MenuClientDishes>();
            MenuClientFilling = new HashSet<MenuClientFilling>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime CreatedUtc { get; set; }
        public int CateringPointId { get; set; }

        public int SortOrder { get; set; }

        /// <summary>
        /// This is null for a top-level category. Otherwise it is the parent's Id, exposed as
        /// Parent, and that parent's InverseParent holds this category.
        /// </summary>
        public int? ParentId { get; set; }

        public bool IsLunch { get; set; }

        public string Description { get; set; }
        public string CategoryCode { get; set; }

        public short? CategoryDiscount { get; set; }
        public bool IsExcluded { get; set; }

        public virtual CateringPoint CateringPoint { get; set; }

        public virtual DicDishesCategory Parent { get; set; }
        public virtual ICollection<DicDishesCategory_Schedule> DicDishesCategory_Schedule { get; set; }


        public virtual ICollection<DicDishesCategory> InverseParent { get; set; }
        public virtual ICollection<MenuClientDishes> MenuClientDishes { get; set; }
        public virtual ICollection<MenuClientFilling> MenuClientFilling { get; set; }
    }
}
