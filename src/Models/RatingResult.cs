/*
 * Holds a rating count and a double average, with no key.
 */
#nullable disable
namespace telmeRex.MSSQL.Models;
public class RatingResult {
    public int  RatingCount  { get; set; } 
    public double  RatingAverage  { get; set; } 
}
