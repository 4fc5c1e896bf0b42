/*
 * Link row tying one user to one client by their ids, with navigation properties to both records.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace telmeRex.MSSQL.Models
{
    public class User_Client
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int ClientId { get; set; }

        public virtual Client Client { get; set; }
        public virtual User User { get; set; }
    }
}
