/*
 * A join row that links a dish to an image in FileStore; ImageId here is an int FileStore id, not
 * a Guid.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class MenuClientDishes_Image
    {
        public int DishId { get; set; }
        public int ImageId { get; set; }
        public virtual MenuClientDishes Dish { get; set; }
        public virtual FileStore Image { get; set; }
    }
}
