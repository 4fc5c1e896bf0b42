/*
 * Finds a client's commission rate for a type on a date, preferring a row for the given
 * organisation over one with no organisation.
 */
using System;
using System.Linq;
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Repositories;

public class ClientCommissionRepository : GenericRepository
{
    public ClientCommissionRepository(DbFactory dbFactory) : base(dbFactory)
    {
    }

    public decimal GetCurrentCommission(int clientId, DateTime currentDate, int type, int? organisationId)
    {
        // Newest start date first, with ties broken by highest Id, so each FirstOrDefault below
        // takes the latest row already in force.
        var commissionList = Context.Client_Commission.Where(c => !c.IsDeleted)
            .OrderByDescending(clc => clc.StartDateUtс).ThenByDescending(clc=>clc.Id)
            .Where(clc => clc.ClientId == clientId && clc.Type == type && clc.StartDateUtс <= currentDate);
        decimal? commission = null;
        if (organisationId != null)
            commission = commissionList.FirstOrDefault(clc => clc.OrganisationId == organisationId.Value)?.Commission;
        // With no organisation-specific match, the newest row without an organisation is used, and
        // 0 if none exists.
        return commission ?? commissionList.FirstOrDefault(clc => clc.OrganisationId == null)?.Commission ?? 0;
    }

}
