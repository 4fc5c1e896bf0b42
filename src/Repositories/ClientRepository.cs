/*
 * Reads clients, keeps the balances of group-shared client accounts in step with transactions, and
 * edits a client's legal and bank details. A transaction's net sum is charged first to the paying
 * client's group account, then to the group account of the catering point's client. Either account
 * is created at zero when absent. Each charge adds a history row, changes the balance through a
 * callback, stamps NegativeBalanceDate when the balance first drops below the group minimum,
 * corrects the history and saves. On an optimistic concurrency conflict the account is reloaded
 * and the same callback runs again.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.Utils;

namespace telmeRex.MSSQL.Repositories;

public class ClientRepository : GenericRepository
{
    public ClientRepository(DbFactory dbFactory) : base(dbFactory)
    {
    }
    public Client? GetClient(int id)
    {
        return Context.Client.Include(x =>x.City).Include(x => x.ClientGroup).FirstOrDefault(c => c.Id == id);
    }

    /// <summary>
    /// Accounts created by AddAccount are only tracked, and are written by the SaveChanges inside
    /// SaveClientBalance.
    /// </summary>
    public void SaveBalanceByTransaction(Transaction transaction)
    {
        var clientAccount = GetClientAccount(transaction.ClientId);
        if (clientAccount == null)
        {
            var client = GetClient(transaction.ClientId);
            if (client != null)
                clientAccount = AddAccount(client);
            else
                throw new Exception("Не найден клиент");
        }

        SaveClientBalance(transaction, clientAccount);

        var cateringPointClient =
            Context.CateringPoint
                .Include(cp => cp.Client)
                .ThenInclude(c => c.ClientGroup)
                .ThenInclude(c => c.ClientAccount)
                .Where(cp => cp.Id == transaction.CateringPointId)
                .Select(cp => cp.Client)
                .FirstOrDefault();
        if (cateringPointClient == null)
            throw new Exception("Не найден клиент (предприятие питания)");


        // The catering point's client is charged the same net sum on its group's account, so a net
        // sum of 200 lowers both this balance and the paying group's balance by 200.
        var groupClientAccount = cateringPointClient.ClientGroup.ClientAccount ?? AddAccount(cateringPointClient);
        SaveClientBalance(transaction, groupClientAccount);
    }

    private void SaveClientBalance(Transaction transaction, ClientAccount changedAccount)
    {
        // The net sum excludes the purse part: Sum 300 with PurseSum 100 charges 200.
        var sum = transaction.Sum - transaction.PurseSum;
        var accountHistory = AddAccountHistory(changedAccount, $"save transaction from deviceid {transaction.DeviceId}", sum, ClientAccountOperationType.Default, transaction);
        SaveClientBalance(accountHistory, changedAccount, clAccount =>
        {
            // Reads changedAccount, which is the same object as clAccount, so after a reload the
            // retry subtracts from the freshly loaded balance.
            clAccount.Balance = changedAccount.Balance - sum;
            return sum;
        });
    }

    private void SaveClientBalance(ClientAccountHistory accountHistory, ClientAccount account,
        Func<ClientAccount, decimal> getTransactionSumAndUpdateBalance)
    {
        try
        {
            // The balance before the change; it ends up in the history row as the balance the
            // charge was applied to.
            var oldSum = account.Balance;
            
            var transactionSum = getTransactionSumAndUpdateBalance(account);
            
            // Stamps the date only when crossing the minimum: with MinBalance 0, a balance of 150
            // minus 200 sets it, while -50 minus 10 keeps the earlier date.
            if (account != null && oldSum >= account.Client.ClientGroup.MinBalance && account.Balance < account.Client.ClientGroup.MinBalance)
            {
                account.NegativeBalanceDate = DateTime.Now;
            }
            
            // Overwrites the snapshot taken in AddAccountHistory, so the history keeps the
            // pre-charge balance and the sum returned by the callback.
            UpdateAccountHistory(transactionSum, oldSum, accountHistory);
            Context.SaveChanges();
        }
        catch (DbUpdateConcurrencyException)
        {
            // Reloading discards the local balance change and loads the stored values; the
            // recursive call then repeats the whole charge until SaveChanges succeeds.
            Context.Entry(account).Reload();
            SaveClientBalance(accountHistory, account, getTransactionSumAndUpdateBalance);
        }
    }
    private ClientAccountHistory AddAccountHistory(ClientAccount account, string description, decimal transactionSum,
        ClientAccountOperationType operationType, Transaction? transaction = null, AlfaOrders? order = null, int? userId = null)
    {
        var accountHistory = new ClientAccountHistory
        {
            OperationType = (short)operationType
        };
        // The row is tracked as added right away; fields set afterwards are still saved, because
        // EF Core reads tracked values at SaveChanges.
        Add(accountHistory);
        accountHistory.ClientId = account.ClientId;
        accountHistory.Transaction = transaction;
        accountHistory.UserId = userId;
        accountHistory.Description = description;
        accountHistory.Balance = account.Balance;
        accountHistory.Date = DateTime.Now;
        accountHistory.TransactionSum = transactionSum;
        accountHistory.ClientGroupId = account.ClientGroupId;
        return accountHistory;
    }

    private void UpdateAccountHistory(decimal transactionSum, decimal balance, ClientAccountHistory accountHistory)
    {
        accountHistory.TransactionSum = transactionSum;
        accountHistory.Balance = balance;
        accountHistory.Date = DateTime.Now;
    }
    public ClientAccount GetClientAccount(int clientId)
    {
        // Matches by group membership, not by ClientId, so every client of one group shares a
        // single account; returns null when the group has none.
        return Context.ClientAccount.Include(c => c.Client)
            .ThenInclude(c => c.ClientGroup)
            .FirstOrDefault(a => a.ClientGroup.Clients.Any(c => c.Id == clientId));
    }
    private ClientAccount AddAccount(int clientId)
    {
        var client = GetClient(clientId);
        return AddAccount(client);
    }
    /// <summary>
    /// Creates a zero-balance account owned by the client and its group; it is only tracked here,
    /// not saved.
    /// </summary>
    private ClientAccount AddAccount(Client client)
    {
        var clientAccount = new ClientAccount
        {
            Balance = 0,
            ClientId = client.Id,
            ClientGroupId = client.ClientGroupId
        };
        Add(clientAccount);
        return clientAccount;
    }

    public Client UpdateClient(int userId,
        int clientId,
        string legalEntity,
        string inn,
        string kpp,
        string ogrn,
        string bankBIK,
        string bankName,
        string correspondentAccount,
        string settlementAccount,
        bool? withVAT)
    {
        var client = Context.Client.FirstOrDefault(c => c.Id == clientId);
        if (client != null)
        {
            // Each field is overwritten only by a non-blank, different value, so passing null or
            // whitespace keeps the stored one.
            if (!string.IsNullOrWhiteSpace(legalEntity) && legalEntity != client.LegalEntity)
                client.LegalEntity = legalEntity;
            if (!string.IsNullOrWhiteSpace(inn) && inn != client.INN)
                client.INN = inn;
            if (!string.IsNullOrWhiteSpace(kpp) && kpp != client.KPP)
                client.KPP = kpp;
            if (!string.IsNullOrWhiteSpace(ogrn) && ogrn != client.OGRN)
                client.OGRN = ogrn;
            if (!string.IsNullOrWhiteSpace(bankBIK) && bankBIK != client.BankBIK)
                client.BankBIK = bankBIK;
            if (!string.IsNullOrWhiteSpace(bankName) && bankName != client.BankName)
                client.BankName = bankName;
            if (!string.IsNullOrWhiteSpace(correspondentAccount) && correspondentAccount != client.CorrespondentAccount)
                client.CorrespondentAccount = correspondentAccount;
            if (!string.IsNullOrWhiteSpace(settlementAccount) && settlementAccount != client.SettlementAccount)
                client.SettlementAccount = settlementAccount;
            if (withVAT != null && withVAT != client.WithVAT)
                client.WithVAT = withVAT.Value;

            // The audit fields are set and saved even when no value changed.
            client.UpdatedBy = userId;
            client.UpdatedDateUtc = DateTime.UtcNow;

            Context.SaveChanges();

            return client;
        }
        else
        {
            // An unknown clientId ends in a NullReferenceException rather than a null return.
            throw new System.NullReferenceException();
        }
    }

    /// <summary>
    /// Matches the client id against OrganisationId and ignores deleted links.
    /// </summary>
    public async Task<bool> HasDeliveryPointAsync(int clientId)
        => await Context.Client_DeliveryPoint.AnyAsync(cdp => cdp.OrganisationId == clientId && !cdp.IsDeleted);

    /// <summary>
    /// This is an untracked read, so changes to the returned entity are not saved by SaveChanges.
    /// </summary>
    public DicTaxType? GetTaxType(byte taxValue)
        => Context.DicTaxType.AsNoTracking().FirstOrDefault(t => t.Value == taxValue);
}
