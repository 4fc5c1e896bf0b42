/*
 * Computes the great-circle distance in kilometres between two latitude/longitude points given in
 * degrees, and returns null if any coordinate is missing.
 */
namespace telmeRex.Utils.GeoLocation;

public static class GeoCalculations
{
    private const double EarthRadiusKm = 6371.0;

    /// <summary> Расстояние по большому кругу (гаверсинус) в километрах; null, если нет координат </summary>
    public static double? CalculateDistance(double? lat1, double? lng1, double? lat2, double? lng2)
    {
        if (lat1 == null || lng1 == null || lat2 == null || lng2 == null)
            return null;

        // Local helper that turns degrees into radians, because the trig functions in Math work in
        // radians.
        double Radians(double degrees) => degrees * Math.PI / 180;
        var dLat = Radians(lat2.Value - lat1.Value);
        var dLng = Radians(lng2.Value - lng1.Value);
        var a = Math.Pow(Math.Sin(dLat / 2), 2) +
                Math.Cos(Radians(lat1.Value)) * Math.Cos(Radians(lat2.Value)) * Math.Pow(Math.Sin(dLng / 2), 2);

        // The distance is 2R·asin(√a). Two points one degree of latitude apart give 2 × 6371 ×
        // π/360 ≈ 111.2 km.
        return 2 * EarthRadiusKm * Math.Asin(Math.Sqrt(a));
    }
}
