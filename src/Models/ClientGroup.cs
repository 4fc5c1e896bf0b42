/*
 * Groups clients under a name with a MinBalance and DebtDaysCount and an optional contract id, and
 * links them to one ClientAccount and to collections of payments, account history, group history,
 * client history and clients.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class ClientGroup
    {
        /// <summary>
        /// Sets every collection to an empty HashSet, so a new group can be filled or enumerated
        /// without null checks; ClientAccount is not set here and stays null from its null!
        /// initializer until assigned.
        /// </summary>
        public ClientGroup()
        {
            CabinetPayments = new HashSet<CabinetPayments>();
            ClientAccountHistories = new HashSet<ClientAccountHistory>();
            ClientGroupHistories = new HashSet<ClientGroupHistory>();
            ClientHistories = new HashSet<ClientHistory>();
            Clients = new HashSet<Client>();
        }

        public int Id { get; set; }
        public string Name { get; set; } = null!;
        public decimal MinBalance { get; set; }
        public int DebtDaysCount { get; set; }
        public string? ContractId_1C { get; set; }

        public virtual ClientAccount ClientAccount { get; set; } = null!;
        public virtual ICollection<CabinetPayments> CabinetPayments { get; set; }
        public virtual ICollection<ClientAccountHistory> ClientAccountHistories { get; set; }
        public virtual ICollection<ClientGroupHistory> ClientGroupHistories { get; set; }
        public virtual ICollection<ClientHistory> ClientHistories { get; set; }
        public virtual ICollection<Client> Clients { get; set; }
    }
}
