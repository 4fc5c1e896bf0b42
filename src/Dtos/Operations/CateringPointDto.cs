/*
 * Catering point details carried inside an operation report; the report mapper fills every
 * property within its query projection.
 */
namespace telmeRex.MSSQL.Dtos.Operations;

public class CateringPointDto
{
    public int Id { get; set; }

    public string Name { get; set; }

    public string Address { get; set; }

    /// <summary>
    /// LegalEntity, Inn and Ogrn come from the point's client, and the mapper sets each to null
    /// when the point has no client.
    /// </summary>
    public string LegalEntity { get; set; }

    public string Inn { get; set; }

    public string Ogrn { get; set; }

    public int TimeZone { get; set; }
}
