/*
 * Maps a numeric ActionCodeId to a text Description and has no navigation properties.
 */
namespace telmeRex.MSSQL.Models
{
    public class DicBankActionCode
    {
        public int ActionCodeId { get; set; }
        public string Description { get; set; }
    }
}
