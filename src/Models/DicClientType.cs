/*
 * A client type lookup keyed by a short Id, listing the Clients and ClientHistories of that type
 * in two collections the constructor creates empty.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DicClientType
    {
        public DicClientType()
        {
            ClientHistories = new HashSet<ClientHistory>();
            Clients = new HashSet<Client>();
        }

        public short Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<ClientHistory> ClientHistories { get; set; }
        public virtual ICollection<Client> Clients { get; set; }
    }
}
