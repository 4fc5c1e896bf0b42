/*
 * Link row pairing one client with one accessible area; it has no Id of its own.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class AccessibleArea_Client
    {
        public int ClientId { get; set; }
        public int AccessibleAreaId { get; set; }

        public virtual AccessibleArea AccessibleArea { get; set; }
        public virtual Client Client { get; set; }
    }
}
