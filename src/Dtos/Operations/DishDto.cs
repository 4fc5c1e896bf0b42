/*
 * One dish line of an order, built by the report mapper from the order's menu entries that are not
 * marked deleted.
 */
namespace telmeRex.MSSQL.Dtos.Operations;

public class DishDto
{
    public string Name { get; set; }

    public short Count { get; set; }
    
    public string Weight { get; set; }

    public decimal Price { get; set; }
}
