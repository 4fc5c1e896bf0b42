/*
 * Two cuisine shapes: an id and name pair, and a subclass that adds an icon string.
 */
namespace telmeRex.MSSQL.Dtos.Restaurants
{
    public class CuisineDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class CuisineModel : CuisineDto
    {
        public string Icon { get; set; }
    }
}
