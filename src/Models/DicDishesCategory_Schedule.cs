/*
 * Gives a dish category a time window on one day of the week. From and To are nullable, so either
 * bound may be left out.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public class DicDishesCategory_Schedule
    {
        public int Id { get; set; }
        public int DicDishesCategoryId { get; set; }
        public short DayOfWeek { get; set; }
        public bool IsDeleted { get; set; }
        public TimeSpan? From { get; set; }
        public TimeSpan? To { get; set; }

        public virtual DicDishesCategory DicDishesCategory { get; set; }
 }
}
