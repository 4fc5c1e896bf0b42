/*
 * Checks the card, binding card, commission and client repositories against a fresh TestDb per
 * test. Each test adds its own rows, saves them, and asserts what the repository returns or
 * changes. The commission and balance tests show with numbers which row wins and how one payment
 * moves two group accounts.
 */
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Repositories;
using Xunit;

namespace telmeRex.MSSQL.Tests;

public class CardsAndClientsTests : IDisposable
{
    /// <summary>
    /// A date of unspecified kind, used as the reference day for commissions and payments.
    /// </summary>
    private static readonly DateTime Day = new(2026, 3, 2);
    private readonly TestDb _db = new();

    public void Dispose() => _db.Dispose();

    [Fact]
    public async Task Cards_ActiveCardAndUpdate()
    {
        var cards = new CardsRepository(_db.Factory, _db.Transactions(out _, out _));
        var other = _db.NewStaff("Пётр");
        var otherUser = new User { Name = "petrov", NewUserId = Guid.NewGuid(), Staff = other };
        // A deleted card, so the staff member starts with no active card.
        _db.Context.Cards.Add(new Cards { Id = 100, Staff = _db.Staff, UpdatedByNavigation = _db.User, IsDeleted = true });
        _db.Context.Add(otherUser);
        _db.Context.SaveChanges();

        Assert.Null(cards.GetActiveCard(_db.Staff.Id));
        Assert.False(await cards.HasActiveCard(_db.Staff.Id));

        // With no card given, a card with Id 200 is created for the user's staff member and
        // becomes the active one.
        await cards.UpdateCardAsync(null, _db.User, 200);
        Assert.Equal(200, cards.GetActiveCard(_db.Staff.Id).Id);
        Assert.True(await cards.HasActiveCard(_db.Staff.Id));

        // Loaded as tracked, so the OrganisationId change is visible to UpdateCardAsync.
        var card = await cards.GetCardAsync(100, asNoTracking: false);
        card.OrganisationId = _db.Client.Id;
        await cards.UpdateCardAsync(card, otherUser, 100);
        var rebound = await cards.GetCardAsync(100);
        // Rebinding moves the card to the other user's staff member, records that user, undeletes
        // the card, clears OrganisationId and sets an activation time.
        Assert.Equal((other.Id, otherUser.Id, false, (int?)null), (rebound.StaffId.Value, rebound.UpdatedBy, rebound.IsDeleted, rebound.OrganisationId));
        Assert.NotNull(rebound.ActivationDateTime);
    }

    [Fact]
    public async Task BindingCards_NotDeletedOnes()
    {
        var repository = new BindingCardsRepository(_db.Factory);
        // Either IsDeleted or a DateDeletedUtc on its own counts as deleted.
        _db.NewBindingCard(_db.Staff).IsDeleted = true;
        _db.NewBindingCard(_db.Staff).DateDeletedUtc = Day;
        _db.Context.SaveChanges();
        Assert.Null(repository.GetFirstNotDeletedCard(_db.Staff.Id));

        var active = _db.NewBindingCard(_db.Staff);
        _db.Context.SaveChanges();
        Assert.Equal(active.Id, repository.GetFirstNotDeletedCard(_db.Staff.Id).Id);
        Assert.Equal(active.Id, (await repository.FindFirstNotDeletedCardAsync(_db.Staff.Id)).Id);
        Assert.Equal(active.Id, (await repository.GetActiveCardsAsync(_db.Staff.Id)).Single().Id);
    }

    [Fact]
    public void GetCurrentCommission_PrefersTheOrganisations_ThenTheGeneral()
    {
        var repository = new ClientCommissionRepository(_db.Factory);
        var organisation = _db.NewClient("Организация");
        Client_Commission Commission(decimal percent, int daysAgo, Client organisationOf = null) => new()
            { Client = _db.Client, Type = 1, Commission = percent, StartDateUtс = Day.AddDays(-daysAgo), Organisation = organisationOf };
        // General rates are 5 (30 days ago), 6 (10 days ago) and 9 (starting tomorrow), plus 3 for
        // the organisation from 20 days ago; the deleted 7 below is newer but is ignored.
        _db.Context.Client_Commission.AddRange(Commission(5, 30), Commission(6, 10), Commission(9, -1), Commission(3, 20, organisation));
        var deleted = Commission(7, 5);
        deleted.IsDeleted = true;
        _db.Context.Client_Commission.Add(deleted);
        _db.Context.SaveChanges();

        // The organisation's own rate wins. Otherwise the latest general rate started by Day,
        // which is 6, is used, and a type with no rows or a day before every start gives 0.
        Assert.Equal(3, repository.GetCurrentCommission(_db.Client.Id, Day, 1, organisation.Id));
        Assert.Equal(6, repository.GetCurrentCommission(_db.Client.Id, Day, 1, _db.Client.Id));
        Assert.Equal(6, repository.GetCurrentCommission(_db.Client.Id, Day, 1, null));
        Assert.Equal(0, repository.GetCurrentCommission(_db.Client.Id, Day, 2, null));
        Assert.Equal(0, repository.GetCurrentCommission(_db.Client.Id, Day.AddDays(-40), 1, null));
    }

    [Fact]
    public void SaveBalanceByTransaction_DebitsBothGroupAccounts()
    {
        var repository = new ClientRepository(_db.Factory);
        var restaurant = _db.NewClient("Ресторан");
        _db.CateringPoint.Client = restaurant;
        restaurant.ClientGroup.MinBalance = -1000;
        _db.Context.ClientAccount.Add(new ClientAccount { Client = _db.Client, ClientGroup = _db.Client.ClientGroup, Balance = 100 });
        // A payment of 150 with 20 from the purse debits 130. The client account goes from 100 to
        // -30 and gets a negative-balance date, while the restaurant, which has no account yet,
        // gets one at -130.
        var transaction = _db.NewTransaction(150, Day);
        transaction.PurseSum = 20;
        _db.Context.SaveChanges();

        repository.SaveBalanceByTransaction(transaction);

        var account = repository.GetClientAccount(_db.Client.Id);
        Assert.Equal(-30, account.Balance);
        Assert.NotNull(account.NegativeBalanceDate);
        var restaurantAccount = repository.GetClientAccount(restaurant.Id);
        Assert.Equal(-130, restaurantAccount.Balance);
        // The restaurant's group allows a balance down to -1000, and no negative-balance date is
        // expected there.
        Assert.Null(restaurantAccount.NegativeBalanceDate);
        var history = _db.Context.ClientAccountHistory.OrderBy(h => h.ClientGroupId).ToArray();
        // For each group, history keeps the balance before the debit and the debited 130.
        Assert.Equal(new[] { (100m, 130m), (0m, 130m) }, history.Select(h => (h.Balance, h.TransactionSum)));

        var newcomer = _db.NewClient("Новичок");
        _db.Context.Client.Add(newcomer);
        _db.Context.SaveChanges();
        // Reloading after clearing the tracker leaves no Client navigation, so only the changed
        // ClientId points at the newcomer.
        _db.Context.ChangeTracker.Clear();
        transaction = _db.Context.Transaction.Find(transaction.Id);
        transaction.ClientId = newcomer.Id;
        repository.SaveBalanceByTransaction(transaction);
        Assert.Equal(-130, repository.GetClientAccount(newcomer.Id).Balance);

        transaction.ClientId = 999;
        // An unknown client makes the repository throw exactly Exception.
        Assert.Throws<Exception>(() => repository.SaveBalanceByTransaction(transaction));
    }

    [Fact]
    public async Task Clients_FindUpdateAndDictionaries()
    {
        var repository = new ClientRepository(_db.Factory);
        _db.Client.LegalEntity = "ООО Рога";
        _db.Client.INN = "7700000000";
        _db.Context.DicTaxType.Add(new DicTaxType { Name = "НДС 20%", Value = 20, AlfaTaxTypeId = 6 });
        _db.Context.SaveChanges();

        Assert.Equal("Москва", repository.GetClient(_db.Client.Id).City.Name);
        Assert.Null(repository.GetClient(999));
        Assert.Equal((short?)6, repository.GetTaxType(20).AlfaTaxTypeId);
        Assert.Null(repository.GetTaxType(10));

        // A whitespace INN and the null arguments leave the stored values as they were; the name,
        // OGRN and VAT flag change, and UpdatedBy becomes the user.
        var updated = repository.UpdateClient(_db.User.Id, _db.Client.Id, "ООО Копыта", " ", null, "1027700000000", null, null, null, null, true);
        Assert.Equal(("ООО Копыта", "7700000000", "1027700000000", true, (int?)_db.User.Id), (updated.LegalEntity, updated.INN, updated.OGRN, updated.WithVAT, updated.UpdatedBy));
        // An unknown client id ends in NullReferenceException.
        Assert.Throws<NullReferenceException>(() => repository.UpdateClient(1, 999, null, null, null, null, null, null, null, null, null));

        Assert.False(await repository.HasDeliveryPointAsync(_db.Client.Id));
        _db.Context.Client_DeliveryPoint.Add(new Client_DeliveryPoint { Organisation = _db.Client, CateringPoint = _db.CateringPoint });
        _db.Context.SaveChanges();
        Assert.True(await repository.HasDeliveryPointAsync(_db.Client.Id));
    }
}
