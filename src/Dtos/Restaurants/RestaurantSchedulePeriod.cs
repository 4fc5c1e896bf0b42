/*
 * One restaurant schedule period: around-the-clock and until-last-guest flags, and optional from
 * and to times.
 */
namespace telmeRex.MSSQL.Dtos.Restaurants;

public class RestaurantSchedulePeriod
{
    public bool IsAroundTheClock { get; set; }

    public bool UntilLastGuest { get; set; }

    public TimeSpan? TimeFrom { get; set; }

    public TimeSpan? TimeTo { get; set; }
}
