/*
 * Tests CateringPointCoreRepository and three small repositories against the TestDb fixture: each
 * test seeds entities through _db.Context, saves, then checks what the repository returns. The
 * tests cover lookups by id and Guid, commit settings, the new-restaurants filter, the details
 * projection, rating saves, the per-city product types, news filters, and the image and device
 * finders. Restaurant and ProductType are seed helpers; ProductType reuses an already tracked
 * dictionary row so that two points with the same product type never attach two entities with one
 * key. One test builds its queries on the SqlServer provider through SqlServerQuery and checks
 * only the generated SQL.
 */
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Repositories;
using telmeRex.Shared.Enums;
using telmeRex.Utils;
using Xunit;

namespace telmeRex.MSSQL.Tests;

public class RestaurantTests : IDisposable
{
    /// <summary>
    /// Base prefix passed to the details and list queries; image links are expected as this prefix,
    /// then /image/image/, then the image id.
    /// </summary>
    private const string Domain = "https://telmerex.example";
    /// <summary>
    /// xUnit creates a new class instance for every test, so each test gets its own fixture and its
    /// own seeded rows.
    /// </summary>
    private readonly TestDb _db = new();
    private readonly CateringPointCoreRepository _repository;

    /// <summary>
    /// The repository uses the fixture's factory, and the tests expect it to read the rows they
    /// save through _db.Context.
    /// </summary>
    public RestaurantTests() => _repository = new CateringPointCoreRepository(_db.Factory);

    public void Dispose() => _db.Dispose();

    /// <summary>
    /// Builds a point that passes every filter of the new-restaurants query: published, all four
    /// active flags on, and one enabled product link per given type id. Callers then turn off one
    /// property to make a counter-example. Nothing is saved here; the test calls SaveChanges
    /// itself.
    /// </summary>
    private CateringPoint Restaurant(string name, string address, params short[] products)
    {
        var point = _db.NewCateringPoint(name);
        point.Address = address;
        point.PublishedDateUtc = new DateTime(2026, 3, 1);
        point.IsCardTelmeRexActive = point.IsQrPaymentActive = point.IsJoinDeliveryActive = point.IsTakeAwayActive = true;
        foreach (var product in products)
            point.CateringPoint_Product.Add(new CateringPoint_Product { ProductTypeId = product, IsEnabled = true, ProductType = ProductType(product) });
        return point;
    }

    /// <summary>
    /// Returns the DicProductType already tracked with this id, or a new one named after the id, so
    /// repeated ids across restaurants share one entity.
    /// </summary>
    private DicProductType ProductType(short id) =>
        _db.Context.DicProductType.Local.FirstOrDefault(p => p.id == id) ?? new DicProductType { id = id, Name = id.ToString() };

    [Fact]
    public async Task Lookups_ByIdCommitSettingsAndOldId()
    {
        var point = _db.CateringPoint;
        point.NewGuidId = Guid.NewGuid();
        point.DeliveryCommitDays = 2;
        point.DeliveryOrderCommitTime = TimeSpan.FromHours(17);
        _db.Context.CateringPoint_SpecialClientSettings.Add(new CateringPoint_SpecialClientSettings
            { CateringPoint = point, Client = _db.Client, CommitDays = 3, CommitTime = TimeSpan.FromHours(11) });
        var hidden = _db.NewCateringPoint("Скрытая");
        hidden.IsHidden = true;
        _db.Context.SaveChanges();

        Assert.Equal(_db.Client.Id, _repository.GetCateringPointById(point.Id).Client.Id);
        // Client-specific settings win (3 days, 11:00). With no client the point's own values are
        // used (2 days, 17:00). A hidden point and an unknown id both fall back to one day and no
        // time.
        Assert.Equal((3, TimeSpan.FromHours(11)), _repository.GetCommitSettings(_db.Client.Id, point.Id));
        Assert.Equal((2, TimeSpan.FromHours(17)), _repository.GetCommitSettings(null, point.Id));
        Assert.Equal((1, null), _repository.GetCommitSettings(_db.Client.Id, hidden.Id));
        Assert.Equal((1, null), _repository.GetCommitSettings(null, 999));
        // GetOldIdAsync maps the point's Guid back to its integer key; GetRestaurantListResult
        // returns null for the hidden point.
        Assert.Equal(point.Id, await _repository.GetOldIdAsync(point.NewGuidId));
        Assert.Equal(point.Id, _repository.GetRestaurantListResult(point.Id).Id);
        Assert.Null(_repository.GetRestaurantListResult(hidden.Id));
    }

    [Fact]
    public void Dictionaries()
    {
        _db.Context.DicCateringPointType.Add(new DicCateringPointType { Id = 1, Name = "Кафе" });
        _db.Context.DicSpecialOfferType.Add(new DicSpecialOfferType { Id = (int)SpecialOfferType.Gifts, Name = "Подарки" });
        _db.Context.DicCuisine.AddRange(new DicCuisine { Name = "Русская" }, new DicCuisine { Name = "Итальянская" });
        _db.Context.SaveChanges();

        // Each dictionary getter returns the rows as seeded, and GetCuisines returns both
        // cuisines.
        Assert.Equal("Кафе", _repository.GetTypes().Single().Name);
        Assert.Equal((int)SpecialOfferType.Gifts, _repository.GetSpecialOffersTypes().Single().Id);
        Assert.Equal(2, _repository.GetCuisines().Count());
    }

    [Fact]
    public void GetNewRestaurants_GroupsFiltersAndTopsUp()
    {
        // Four product type ids from DishType; the allowed list below contains all four.
        var (card, qr, join, takeAway) = ((short)DishType.Menu, (short)DishType.CustomerActions, (short)DishType.JoinDelivery, (short)DishType.TakeAway);
        // Only the first point and the one published four days later pass the date cutoff. Each
        // other point is excluded by a single property: an earlier publication date, hidden,
        // unpublished, card flag off, or status 5.
        var first = Restaurant("Первая", "Ленина, 1", card, qr, join);
        Restaurant("Вторая", "Мира, 2", takeAway).PublishedDateUtc = new DateTime(2026, 3, 5);
        Restaurant("Старая", "Мира, 3", card).PublishedDateUtc = new DateTime(2025, 1, 1);
        Restaurant("Скрытая", "Мира, 4", card).IsHidden = true;
        Restaurant("Черновик", "Мира, 5", card).PublishedDateUtc = null;
        Restaurant("Без карт", "Мира, 6", card).IsCardTelmeRexActive = false;
        Restaurant("Закрытая", "Мира, 7", card).StatusNavigation = new DicCateringPointStatus { Id = 5 };
        _db.Context.SaveChanges();
        // Turns off one product link after the first save; the point's enabled card and QR links
        // still let it match the QR-only filter at the end.
        first.CateringPoint_Product.Single(p => p.ProductTypeId == join).IsEnabled = false;
        _db.Context.SaveChanges();
        var allowed = new List<short> { card, qr, join, takeAway };

        // With the cutoff a month earlier and room for two, the expected order puts the
        // later-published point first.
        var fresh = _repository.GetNewRestaurants(new DateTime(2026, 2, 1), _db.City.Id, allowed, 2).ToArray();
        Assert.Equal(new[] { "Вторая", "Первая" }, fresh.Select(p => p.CateringPoint.Name));

        // Asking for three returns three items, one more than pass the date cutoff.
        Assert.Equal(3, _repository.GetNewRestaurants(new DateTime(2026, 2, 1), _db.City.Id, allowed, 3).Count());
        // A cutoff between the two publication dates leaves only the later point.
        Assert.Single(_repository.GetNewRestaurants(new DateTime(2026, 3, 3), _db.City.Id, allowed, 1));
        Assert.Equal("Первая", _repository.GetNewRestaurants(new DateTime(2026, 2, 1), _db.City.Id, new List<short> { qr }, 1).Single().CateringPoint.Name);
        // A cutoff after every publication date yields nothing, even with room for five.
        Assert.Empty(_repository.GetNewRestaurants(new DateTime(2026, 4, 1), _db.City.Id, allowed, 5));
    }

    [Fact]
    public async Task GetRestaurantDetailsAsync_SchedulesOpenNowRatingImagesOffers()
    {
        var point = Restaurant("Первая", "Ленина, 1");
        // The trailing separator must not produce an empty phone entry.
        point.Phones = "+7 495 000-00-00;+7 495 111-11-11;";
        point.LogoId = Guid.NewGuid();
        point.Type = _db.Context.DicCateringPointType.Add(new DicCateringPointType { Id = 1, Name = "Кафе" }).Entity;
        var image = Guid.NewGuid();
        point.CateringPoint_ImageStore.Add(new CateringPoint_ImageStore { ImageId = image });
        // Sets the offset so the city's local hour is now 1 a.m.: UtcNow.Hour + (1 - UtcNow.Hour)
        // = 1. That puts the current moment inside yesterday's 20:00–03:00 period, which runs past
        // midnight.
        _db.City.TimeZone = 1 - DateTime.UtcNow.Hour;
        var cityNow = DateTime.UtcNow.ToLocal(_db.City.TimeZone);
        // Yesterday's period ends at 03:00 today, so at 1 a.m. the point is expected to be open
        // even though today has no schedule row.
        var afterMidnight = new CateringPoint_Schedule
            { DayOfWeek = (short)cityNow.AddDays(-1).DayOfWeek, From = TimeSpan.FromHours(20), To = TimeSpan.FromHours(3) };
        point.CateringPoint_Schedule.Add(afterMidnight);
        // An around-the-clock row two days back; it is expected as a single period flagged
        // IsAroundTheClock.
        point.CateringPoint_Schedule.Add(new CateringPoint_Schedule { DayOfWeek = (short)cityNow.AddDays(-2).DayOfWeek, DayAndNight = true });
        var second = _db.NewStaff("Пётр");
        // The first staff member rates 2, then 4. The second rates 5 and also has a future-dated
        // 1. The expected 4.5 is the mean of 4 and 5, so neither the 2 nor the future 1 counts.
        point.CateringPoint_Rating.Add(new CateringPoint_Rating { Staff = _db.Staff, Value = 2, DateTimeUtc = DateTime.UtcNow.AddDays(-2) });
        point.CateringPoint_Rating.Add(new CateringPoint_Rating { Staff = _db.Staff, Value = 4, DateTimeUtc = DateTime.UtcNow.AddDays(-1) });
        point.CateringPoint_Rating.Add(new CateringPoint_Rating { Staff = second, Value = 5, DateTimeUtc = DateTime.UtcNow.AddDays(-1) });
        point.CateringPoint_Rating.Add(new CateringPoint_Rating { Staff = second, Value = 1, DateTimeUtc = DateTime.UtcNow.AddDays(1) });
        // Offers of types 1, 2, 5 and 6 plus a deleted type-5 offer. Only types 2 and 5 come back
        // (as Loyalty and Gifts), so types 1 and 6 and the deleted row are left out.
        foreach (var type in new[] { 1, 2, 5, 6 })
            point.CateringPoint_SpecialOffers.Add(new CateringPoint_SpecialOffers
            {
                Type = type, Description = $"offer {type}", User = _db.User,
                TypeNavigation = _db.Context.DicSpecialOfferType.Local.FirstOrDefault(t => t.Id == type) ?? new DicSpecialOfferType { Id = type }
            });
        point.CateringPoint_SpecialOffers.Add(new CateringPoint_SpecialOffers { Type = 5, Description = "deleted", IsDeleted = true, User = _db.User });
        _db.Context.SaveChanges();

        var details = await _repository.GetRestaurantDetailsAsync(point.Id, Domain, cityNow, true, false, null);

        Assert.Equal(new[] { "+7 495 000-00-00", "+7 495 111-11-11" }, details.Phones);
        Assert.Equal(4.5, details.Rating);
        Assert.True(details.IsOpen);
        Assert.Equal($"{Domain}/image/image/{point.LogoId}", details.Logo);
        Assert.Null(details.Background);
        Assert.Equal(new[] { $"{Domain}/image/image/{image}" }, details.Images);
        Assert.Equal(("Кафе", true), (details.TypeName, details.ChargeOnWeekends));
        Assert.Equal(new[] { (SpecialOfferType.Loyalty, "offer 2"), (SpecialOfferType.Gifts, "offer 5") },
            details.SpecialOffers.Select(o => (o.OfferType, o.Description)));
        // A full week comes back, Monday first and Sunday last. Today's period list is empty
        // although the point is open through yesterday's after-midnight period.
        var schedules = details.Schedules.ToArray();
        Assert.Equal(DayOfWeek.Monday, schedules[0].DayOfWeek);
        Assert.Equal(DayOfWeek.Sunday, schedules[6].DayOfWeek);
        Assert.Empty(schedules.Single(s => s.IsToday).Periods);
        Assert.True(schedules.Single(s => s.DayOfWeek == cityNow.AddDays(-2).DayOfWeek).Periods.Single().IsAroundTheClock);

        // Moves the after-midnight row onto today. At 1 a.m. today's 20:00 start has not come yet,
        // and yesterday has no row, so the point must read as closed.
        point.CateringPoint_Schedule.Remove(afterMidnight);
        afterMidnight.DayOfWeek = (short)cityNow.DayOfWeek;
        point.CateringPoint_Schedule.Add(afterMidnight);
        _db.Context.SaveChanges();
        Assert.False((await _repository.GetRestaurantDetailsAsync(point.Id, Domain, cityNow, true, false, null)).IsOpen);
        // An unknown id gives null instead of throwing.
        Assert.Null(await _repository.GetRestaurantDetailsAsync(999, Domain, cityNow, true, false, null));
    }

    [Fact]
    public void SaveRating_SavesAndRefuses()
    {
        // The user name is matched regardless of case, and one rating row is stored for the
        // fixture's staff member.
        _repository.SaveRating("IVANOV", _db.CateringPoint.Id, 5);
        Assert.Equal((short)5, _db.Context.CateringPoint_Rating.Single(r => r.StaffId == _db.Staff.Id).Value);

        // An unknown point throws ResultNullParameterException.
        Assert.Throws<ResultNullParameterException>(() => _repository.SaveRating("ivanov", 999, 5));
        // A user with no staff record makes SaveRating throw UserNullParameterException.
        _db.Context.User.Add(new User { Name = "admin", NewUserId = Guid.NewGuid() });
        _db.Context.SaveChanges();
        Assert.Throws<UserNullParameterException>(() => _repository.SaveRating("admin", _db.CateringPoint.Id, 5));
    }

    [Fact]
    public async Task SelectRestaurantCitiesAsync_CitiesWithTheirProductTypes()
    {
        // Every point except the last is linked to the fixture's area. The unlinked point and the
        // hidden one must add nothing to their city.
        var b2c = _db.Area;
        var first = Restaurant("Первая", "Ленина, 1", (short)DishType.Menu, (short)DishType.TakeAway);
        var second = Restaurant("Вторая", "Мира, 2", (short)DishType.Menu);
        var spb = new DicCity { Name = "Санкт-Петербург", TimeZone = 3 };
        var third = Restaurant("Третья", "Невский, 3", (short)DishType.CustomerActions);
        third.City = spb;
        // The third point's only link is disabled, yet its type is still expected in the second
        // city's list.
        third.CateringPoint_Product.Single().IsEnabled = false;
        // With take-away turned off on the first point, only Menu is expected for the first city,
        // although that point has a TakeAway link.
        first.IsTakeAwayActive = false;
        var hidden = Restaurant("Скрытая", "Невский, 4", (short)DishType.JoinDelivery);
        hidden.City = spb;
        hidden.IsHidden = true;
        var notB2C = Restaurant("Своя", "Невский, 5", (short)DishType.TakeAway);
        notB2C.City = spb;
        foreach (var point in new[] { first, second, third, hidden })
            _db.Context.AccessibleArea_CateringPoint.Add(new AccessibleArea_CateringPoint { CateringPoint = point, AccessibleArea = b2c });
        _db.Context.SaveChanges();

        // Sorted by name here so that the assertions do not depend on the repository's order.
        var cities = (await _repository.SelectRestaurantCitiesAsync()).OrderBy(c => c.CityName).ToArray();

        Assert.Equal(new[] { "Москва", "Санкт-Петербург" }, cities.Select(c => c.CityName));
        Assert.Equal(new[] { (CateringPointProductType)DishType.Menu }, cities[0].AllowedProductType);
        Assert.Equal(new[] { (CateringPointProductType)DishType.CustomerActions }, cities[1].AllowedProductType);
        Assert.Equal(spb.Id, cities[1].CityId);
    }

    [Fact]
    public async Task UserRestaurantQueries_TranslateOnSqlServer()
    {
        // These queries are only translated, never run. Each must call the
        // IsCateringPointAllowedForUser function over AccessibleArea_CateringPoint. The list must
        // also take its rating from GetRatingAverage per point, and the cuisines query must read
        // DicCuisine.
        using var factory = SqlServerQuery.Factory();
        var repository = new CateringPointCoreRepository(factory);

        var list = await SqlServerQuery.SqlOf(() => repository.GetRestaurantsListV3Async("ivanov", 55.7, 37.6, false, DateTime.Now, Domain));
        var cuisines = await SqlServerQuery.SqlOf(() => repository.GetAvailableCuisinesAsync("ivanov", Domain));
        var offers = await SqlServerQuery.SqlOf(() => repository.GetSpecialOfferFiltersAsync("ivanov"));

        foreach (var sql in new[] { list, cuisines, offers })
        {
            Assert.Contains("[dbo].[IsCateringPointAllowedForUser](", sql);
            Assert.Contains("FROM [AccessibleArea_CateringPoint]", sql);
        }
        Assert.Contains("FROM [dbo].[GetRatingAverage]([c].[Id])", list);
        Assert.Contains("FROM [DicCuisine]", cuisines);
    }

    [Fact]
    public void NewsImagesAndDevices()
    {
        var news = new NewsRepository(_db.Factory);
        var other = _db.NewCateringPoint("Другая");
        var day = new DateTime(2026, 3, 1);
        // Local builder: news of the given type, optionally tied to a point, created daysAfter
        // days after the base day.
        News News(string header, short type, CateringPoint point = null, bool published = true, int daysAfter = 1) =>
            new() { Header = header, NewsType = type, CateringPoint = point, IsPublish = published, CreatedDateUtc = day.AddDays(daysAfter) };
        _db.Context.News.AddRange(News("общая", 1), News("доставка", 3, daysAfter: 2), News("карты", 2, _db.CateringPoint, daysAfter: 3),
            News("чужая", 1, other, daysAfter: 4), News("черновик", 1, published: false), News("старая", 1, daysAfter: -1));
        var guid = Guid.NewGuid();
        _db.Context.ImageStore.Add(new ImageStore { Id = guid, Type = 2, Ext = "png" });
        _db.Context.Device.Add(new Device { SerialNumber = "SN-1", CateringPoint = _db.CateringPoint });
        _db.Context.SaveChanges();
        string[] Headers(IQueryable<News> query) => query.Select(n => n.Header).ToArray();

        // With an empty id list, news of every point is kept. Drafts and news created before the
        // base day are left out, and the rest come in creation order.
        Assert.Equal(new[] { "общая", "доставка", "карты", "чужая" }, Headers(news.GetNews(day, new List<int>())));
        // A non-empty id list drops news tied to any point outside it.
        Assert.Equal(new[] { "общая", "доставка", "карты" }, Headers(news.GetNews(day, new List<int> { _db.CateringPoint.Id })));
        // includeDelivery false drops the type-3 item; includeCardsAndQr false drops the type-2
        // item, which is also the one tied to the fixture point.
        Assert.Equal(new[] { "общая", "карты", "чужая" }, Headers(news.GetNews(day, new List<int>(), includeDelivery: false)));
        Assert.Equal(new[] { "общая", "доставка", "чужая" }, Headers(news.GetNews(day, new List<int>(), includeCardsAndQr: false)));
#pragma warning disable CS0612
        // Every published item counts toward the total (5 of the 6), and the page starts with the
        // oldest, which lies before the base day.
        Assert.Equal("старая", news.GetNews("ivanov", 1, 5, out var total).First().Header);
#pragma warning restore CS0612
        Assert.Equal(5, total);

        var images = new ImageStoreRepository(_db.Factory);
        // An image is found only when both the id and the type match.
        Assert.Equal("png", images.Get(guid, 2).Ext);
        Assert.Null(images.Get(guid, 3));
        // A device is found by its serial number; an unknown serial gives null.
        Assert.Equal(_db.CateringPoint.Id, new DeviceRepository(_db.Factory).GetDevice("SN-1").CateringPointId);
        Assert.Null(new DeviceRepository(_db.Factory).GetDevice("SN-2"));
    }
}
