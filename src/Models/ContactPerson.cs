/*
 * Contact person row tied to one client through a required ClientId.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class ContactPerson
    {
        public int Id { get; set; }
        public int ClientId { get; set; }

        public virtual Client Client { get; set; }
    }
}
