/*
 * Holds one dish line of an order: dish, count, unit price and a soft-delete flag.
 * OrderStaff.GetSum multiplies DishPrice by DishCount for the lines that are not deleted.
 */
using System;
using System.Collections.Generic;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class OrderStaffMenu {
    public OrderStaffMenu() {
        InverseParent = new HashSet<OrderStaffMenu>();
    }
    public int  Id  { get; set; } 
    public int  OrderStaffId  { get; set; } 
    public short  DishCount  { get; set; } 
    public int  CreatedBy  { get; set; } 
    public DateTime  CreatedUtc  { get; set; } 
    public bool  IsDeleted  { get; set; } 
    /// <summary>
    /// ParentId and Parent link a line to another line, and InverseParent, set empty by the
    /// constructor, is the opposite collection.
    /// </summary>
    public int?  ParentId  { get; set; } 
    public int  DishId  { get; set; } 
    public decimal  DishPrice  { get; set; } 
    public virtual User  CreatedByNavigation { get; set; }
    public virtual MenuClientDishes  Dish { get; set; }
    public virtual OrderStaff  OrderStaff { get; set; }
    public virtual OrderStaffMenu  Parent { get; set; }
    public virtual ICollection<OrderStaffMenu>  InverseParent { get; set; }
}
