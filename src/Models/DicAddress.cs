/*
 * Address dictionary entry identified by an integer Id.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class DicAddress
    {
        public int Id { get; set; }
    }
}
