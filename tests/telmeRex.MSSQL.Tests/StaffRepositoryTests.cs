/*
 * Tests StaffRepository and DayOffCalendarRepository on the TestDb fixture. Coverage includes
 * finders by each key, limit and compensation arithmetic, the day-off calendar, contact updates,
 * vacations, group compensation rules, and the batch reads used for synchronisation. Most limit
 * tests change properties on the tracked staff entity and pass it in without saving. Calendar rows
 * come from DaysOff, which does save, and the repository reads them through the calendar it was
 * given.
 */
using telmeRex.MSSQL.Enums.Compensation;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Models.NewCompensation;
using telmeRex.MSSQL.Repositories;
using telmeRex.Utils;
using Xunit;

namespace telmeRex.MSSQL.Tests;

public class StaffRepositoryTests : IDisposable
{
    /// <summary>
    /// Local-kind noon on a Monday; adding 5 or 6 days gives that week's Saturday and Sunday.
    /// </summary>
    private static readonly DateTime Monday = new(2026, 3, 2, 12, 0, 0, DateTimeKind.Local);
    private readonly TestDb _db = new();
    private readonly DayOffCalendarRepository _calendar;
    private readonly StaffRepository _repository;

    public StaffRepositoryTests()
    {
        _calendar = new DayOffCalendarRepository(_db.Factory);
        // The staff repository receives the calendar so its limit and compensation calculations
        // can tell days off from work days.
        _repository = new StaffRepository(_db.Factory, _calendar);
    }

    public void Dispose() => _db.Dispose();

    /// <summary>
    /// Stores the day part of each date as a DayOffCalendar row and saves, so the calendar queries
    /// can see it.
    /// </summary>
    private void DaysOff(params DateTime[] dates)
    {
        foreach (var date in dates)
            _db.Context.DayOffCalendar.Add(new DayOffCalendar { Date = date.Date });
        _db.Context.SaveChanges();
    }

    [Fact]
    public async Task Finders_FindTheStaffMemberByEachKey()
    {
        var staff = _db.Staff;
        _db.Context.Cards.Add(new Cards { Id = 777, Staff = staff, UpdatedByNavigation = _db.User });
        _db.Context.SaveChanges();

        Assert.Equal(staff.Id, _repository.GetStaff(staff.Id).Id);
        Assert.Equal(_db.City.Name, _repository.GetStaff(staff.Id).Client.City.Name);
        Assert.Equal(staff.Id, _repository.GetStaffInclude(staff.Id).Id);
        // Upper, mixed and lower case (here and below) all find the same staff member, so
        // user-name lookups ignore case.
        Assert.Equal(staff.Id, _repository.GetStaffByUserName("IVANOV").Id);
        Assert.Equal(staff.Id, _repository.GetStaffByUserId(_db.User.Id).Id);
        Assert.Equal(staff.Id, (await _repository.GetStaffByNewUserIdAsync(_db.User.NewUserId)).Id);
        Assert.Equal(staff.Id, _repository.GetStaffByCardId(777).Id);

        var dto = await _repository.GetStaffWithClientByUserNameAsync("Ivanov");
        Assert.Equal("Иван", dto.FirstName);
        Assert.Equal(_db.Client.OrganizationName, dto.Client.OrganizationName);
        Assert.Equal(3, dto.Client.TimeZone);
        // ToLocal adds the client's time-zone hours: 12:00 plus 3 gives 15:00.
        Assert.Equal(new DateTime(2026, 1, 1, 15, 0, 0), dto.ToLocal(new DateTime(2026, 1, 1, 12, 0, 0)));
        // An empty Guid and a blank user name both give null.
        Assert.Null(await _repository.GetStaffByNewUserIdAsync(Guid.Empty));
        Assert.Null(await _repository.GetStaffWithClientByUserNameAsync("  "));
    }

    [Fact]
    public void Finders_SkipDeletedStaffUnlessAsked_AndDeletedUsersAlways()
    {
        _db.Staff.IsDeleted = true;
        _db.Context.SaveChanges();

        // Deleted staff are skipped by default and returned when onlyNotDeletedStaff is false.
        Assert.Null(_repository.GetStaffByUserName("ivanov"));
        Assert.NotNull(_repository.GetStaffByUserName("ivanov", onlyNotDeletedStaff: false));
        Assert.Null(_repository.GetStaffByUserId(_db.User.Id));
        Assert.NotNull(_repository.GetStaffByUserId(_db.User.Id, onlyNotDeletedStaff: false));

        _db.User.IsDeleted = true;
        _db.Context.SaveChanges();
        // Once the user is deleted too, the staff member is not found even with
        // onlyNotDeletedStaff false.
        Assert.Null(_repository.GetStaffByUserName("ivanov", onlyNotDeletedStaff: false));
        Assert.Null(_repository.GetStaffByUserName(" "));
        Assert.Null(_repository.GetStaffByUserId(0));
    }

    [Fact]
    public void GetCurrentLimit_WorkingDayAndDaysOff()
    {
        var staff = _db.Staff;
        staff.MaxBalance = 500;
        staff.Compensation = 300;
        // Marks Saturday as a day off; Monday stays a work day.
        DaysOff(Monday.AddDays(5));
        var saturday = Monday.AddDays(5);

        // The expected values match the larger of MaxBalance and Compensation plus
        // AccumulatedCompensationSum: max(500, 300) = 500 here, and max(100, 300 + 50) = 350 at
        // the end.
        Assert.Equal(500, _repository.GetCurrentLimit(staff, Monday));
        // A day off gives 0 unless a weekend flag is set. CompensationOnWeekends allows the 300
        // compensation, and СhargeOnWeekends allows the full 500.
        Assert.Equal(0, _repository.GetCurrentLimit(staff, saturday));

        staff.CompensationOnWeekends = true;
        Assert.Equal(300, _repository.GetCurrentLimit(staff, saturday));

        staff.CompensationOnWeekends = false;
        staff.СhargeOnWeekends = true;
        Assert.Equal(500, _repository.GetCurrentLimit(staff, saturday));

        staff.MaxBalance = 100;
        staff.AccumulatedCompensationSum = 50;
        Assert.Equal(350, _repository.GetCurrentLimit(staff, Monday));
    }

    [Fact]
    public void GetCurrentLimit_OutsideTheTimeLimits()
    {
        var staff = _db.Staff;
        staff.MaxBalance = 500;
        staff.Compensation = 300;
        // The window is counted in minutes, so 9*60 and 11*60 mark 9:00 and 11:00. Outside it at
        // noon, only the 300 compensation is expected, not the 500 balance.
        staff.TimeLimitFrom = 9 * 60;
        staff.TimeLimitTo = 11 * 60;
        Assert.Equal(300, _repository.GetCurrentLimit(staff, Monday));

        // With a 13:00–15:00 compensation window, noon gives 0, while 14:00 (Monday plus two
        // hours) gives 300.
        staff.CompensationTimeStart = TimeSpan.FromHours(13);
        staff.CompensationTimeEnd = TimeSpan.FromHours(15);
        Assert.Equal(0, _repository.GetCurrentLimit(staff, Monday));
        Assert.Equal(300, _repository.GetCurrentLimit(staff, Monday.AddHours(2)));
    }

    [Fact]
    public void GetCurrentLimit_CardHoldingPrivatePerson()
    {
        var staff = _db.Staff;
        staff.Compensation = 300;
        staff.AccumulatedCompensationSum = 20;
        staff.IsFizik = true;
        staff.FizikLimit = 1000;
        // Without a binding card the private-person setting still yields ChargeRule.Day; adding a
        // card switches it to Free, and the limit becomes FizikLimit (1000).
        Assert.Equal(ChargeRule.Day, _repository.GetChargeRule(staff));
        staff.BindingCards.Add(new BindingCard());

        Assert.Equal(ChargeRule.Free, _repository.GetChargeRule(staff));
        Assert.Equal(1000, _repository.GetCurrentLimit(staff, Monday));

        staff.IsNewFizikLimit = true;
        // With IsNewFizikLimit the limit is 1000 + 300 + 20 = 1320. Blocking the person drops
        // FizikLimit, leaving 300 + 20 = 320, and the rule returns to Day.
        Assert.Equal(1320, _repository.GetCurrentLimit(staff, Monday));

        staff.IsFizikBlocked = true;
        Assert.Equal(320, _repository.GetCurrentLimit(staff, Monday));
        Assert.Equal(ChargeRule.Day, _repository.GetChargeRule(staff));
    }

    [Fact]
    public void GetCurrentLimitSums_SplitsTheLimit()
    {
        // Loaded through the repository so the client is attached and staff.ToLocal can apply the
        // client's time zone.
        var staff = _repository.GetStaff(_db.Staff.Id);
        staff.MaxBalance = 500;
        staff.Compensation = 300;
        // Marks today, in the client's local time, as a day off, so every sum is zero and the
        // organisation part is 0.
        DaysOff(staff.ToLocal(DateTime.UtcNow));

        var limit = _repository.GetCurrentLimitSums(staff, out var compensation, out var maxBalance, out var fizikLimit, out var organisationLimit);
        Assert.Equal((0m, 0m, 0m, (decimal?)null, (decimal?)0m), (limit, compensation, maxBalance, fizikLimit, organisationLimit));

        _db.Context.DayOffCalendar.RemoveRange(_db.Context.DayOffCalendar);
        _db.Context.SaveChanges();
        limit = _repository.GetCurrentLimitSums(staff, out compensation, out maxBalance, out fizikLimit, out organisationLimit);
        // On a work day the organisation part is the balance minus compensation: 500 - 300 = 200.
        // FizikLimit stays null because IsFizik is off.
        Assert.Equal((500m, 300m, 500m, (decimal?)null, (decimal?)200m), (limit, compensation, maxBalance, fizikLimit, organisationLimit));

        staff.IsFizik = true;
        staff.FizikLimit = 1000;
        staff.BindingCards.Add(new BindingCard());
        limit = _repository.GetCurrentLimitSums(staff, out _, out _, out fizikLimit, out organisationLimit);
        // With a card-holding private person the limit is FizikLimit plus Compensation, 1000 + 300
        // = 1300, and the organisation part becomes null.
        Assert.Equal((1300m, 1000m, (decimal?)null), (limit, fizikLimit.Value, organisationLimit));
    }

    [Fact]
    public void Compensation_FixedAgainstDailyTimesWorkDays()
    {
        var staff = _db.Staff;
        staff.Compensation = 300;
        staff.MaxBalance = 300;
        staff.DailyCompensation = 100;
        staff.CompensationRuleId = (short)ChargeRule.Week;
        DaysOff(Monday.AddDays(5), Monday.AddDays(6));

        Assert.Equal(CompensationType.Fixed, staff.CompensationType);
        // With the fixed type, limit and compensation are both the stored 300.
        Assert.Equal(300, _repository.GetLimitForDate(staff, Monday));
        Assert.Equal(300, _repository.GetCompensation(staff, Monday));
        Assert.Equal(300, _repository.GetCompensationForDate(staff, Monday));

        staff.CompensationType = CompensationType.Fixed + 1;
        // For the type after Fixed the weekly figure is DailyCompensation times work days: 100 × 5
        // = 500, since Saturday and Sunday are off.
        Assert.Equal(500, _repository.GetLimitForDate(staff, Monday));
        Assert.Equal(500, _repository.GetCompensationForDate(staff, Monday));
        // Counting from Wednesday leaves Wednesday to Friday: 3 × 100 = 300.
        Assert.Equal(300, _repository.CalculateCompensation_FromDate(staff, Monday.Date.AddDays(2)));

        staff.CalculateForWeekends = true;
        // CalculateForWeekends counts all seven days (700), and five days counting from Wednesday
        // (500).
        Assert.Equal(700, _repository.GetCompensationForDate(staff, Monday));
        Assert.Equal(500, _repository.CalculateCompensation_FromDate(staff, Monday.AddDays(2)));

        staff.WorkDaysCount = 3;
        staff.AccumulatedCompensationSum = 40;
        // WorkDaysCount overrides the calendar count: 3 × 100 plus the accumulated 40 gives 340.
        Assert.Equal(340, _repository.GetLimitForDate(staff, Monday));

        staff.DailyCompensation = null;
        // Without a daily amount there is nothing to multiply, so the result is 0.
        Assert.Equal(0, _repository.CalculateCompensation_FromDate(staff, Monday));
    }

    [Fact]
    public void CompensationPeriod_OfEachChargeRule()
    {
        var staff = _db.Staff;
        staff.CompensationType = CompensationType.Fixed + 1;
        staff.DailyCompensation = 100;
        staff.CalculateForWeekends = true;
        var wednesday = new DateTime(2026, 3, 4, 15, 30, 0);

        // Days per period with weekends counted: Day and Disable give one day, Week seven, and
        // Month 31, the length of the month the Wednesday falls in.
        foreach (var (rule, days) in new[] { (ChargeRule.Day, 1), (ChargeRule.Week, 7), (ChargeRule.Month, 31), (ChargeRule.Disable, 1) })
        {
            staff.CompensationRuleId = (short)rule;
            Assert.Equal(days * 100, _repository.GetCompensationForDate(staff, wednesday));
        }
    }

    [Fact]
    public async Task DayOffCalendar_DaysOffAndWorkDays()
    {
        DaysOff(Monday.AddDays(5), Monday.AddDays(6));

        // The time of day is ignored: Saturday at 17:00 still counts as a day off.
        Assert.True(_calendar.IsDayOff(Monday.AddDays(5).AddHours(5)));
        Assert.False(_calendar.IsDayOff(Monday));
        Assert.True(await _calendar.IsDayOffAsync(Monday.AddDays(6)));
        // Monday through Sunday inclusive minus the two days off gives 5. The bounds are compared
        // by date, so noon Monday to 11:00 Sunday also gives 5, and a one-hour span within Monday
        // gives 1.
        Assert.Equal(5, _calendar.GetWorkDaysCount(Monday.Date, Monday.Date.AddDays(6)));
        Assert.Equal(5, _calendar.GetWorkDaysCount(Monday, Monday.Date.AddDays(6).AddHours(11)));
        Assert.Equal(1, _calendar.GetWorkDaysCount(Monday, Monday.AddHours(1)));
        Assert.Equal(new[] { Monday.Date.AddDays(5), Monday.Date.AddDays(6) }, _calendar.GetDaysOffInPeriod(Monday.Date, Monday.Date.AddDays(6)));
    }

    [Fact]
    public void SaveBaseAndSavePhone_UpdateContactData()
    {
        var staff = _db.Staff;
        // SaveBase writes the address, email and city name onto the entity that was passed in.
        _repository.SaveBase(staff, "ул. Ленина, 1", "+7 900 000-00-00", "ivan@example.com", _db.User.Id, Monday, "Москва");
        Assert.Equal(("ул. Ленина, 1", "ivan@example.com", "Москва"), (staff.HomeAddress, staff.Email, staff.CityName));

        // The stored phone keeps only digits, and the leading 8 becomes 7, leaving eleven digits.
        _repository.SavePhone(staff.Id, "8 (912) 345-67-89", _db.User.Id);

        Assert.Equal("79123456789", _repository.GetStaff(staff.Id).Phone);
    }

    [Fact]
    public void Vacations_IntersectedAndCurrent_AndFutureSettings()
    {
        var staff = _db.Staff;
        // Vacations span days 0–4, 10–12 and 20–30 after Monday.
        Staff_Vacation Vacation(int from, int to) => new() { Staff = staff, User = _db.User, DateFrom = Monday.Date.AddDays(from), DateTo = Monday.Date.AddDays(to) };
        _db.Context.Staff_Vacation.AddRange(Vacation(0, 4), Vacation(10, 12), Vacation(20, 30));
        _db.Context.Staff_FutureSetting.Add(new Staff_FutureSetting
        {
            Staff = staff, Client = _db.Client, CreatedByNavigation = _db.User, StartDateTimeUtc = Monday.AddDays(3),
            ChargeRuleId = (short)ChargeRule.Day, CompensationRuleId = (short)ChargeRule.Day
        });
        _db.Context.SaveChanges();

        // Days 3–11 overlap the first two vacations, days 18–40 overlap only the last, and days
        // 5–9 fall in the gap between them.
        Assert.Equal(2, _repository.GetIntersectedVacationRecords(staff.Id, Monday.AddDays(3), Monday.AddDays(11)).Count());
        Assert.Single(_repository.GetIntersectedVacationRecords(staff.Id, Monday.AddDays(18), Monday.AddDays(40)));
        Assert.Empty(_repository.GetIntersectedVacationRecords(staff.Id, Monday.AddDays(5), Monday.AddDays(9)));
        // Day 11 lies in the vacation that starts on day 10; day 15 lies in no vacation.
        Assert.Equal(Monday.Date.AddDays(10), _repository.GetCurrentVacation(staff.Id, Monday.AddDays(11).Date).DateFrom);
        Assert.Null(_repository.GetCurrentVacation(staff.Id, Monday.AddDays(15)));
        // The future setting starts on day 3, so it is found for days 0–7 but not for days 4–7:
        // its start must fall inside the window.
        Assert.Single(_repository.GetStaff_FutureSettingList(staff.Id, Monday, Monday.AddDays(7)));
        Assert.Empty(_repository.GetStaff_FutureSettingList(staff.Id, Monday.AddDays(4), Monday.AddDays(7)));
    }

    [Fact]
    public async Task GetCompensationRulesAsync_RulesOfTheGroupsActiveCompensation()
    {
        var staff = _db.Staff;
        var now = new DateTime(2026, 3, 2, 9, 0, 0);
        // With no group, and later with only a compensation that ended yesterday, no rules come
        // back.
        Assert.Empty(await _repository.GetCompensationRulesAsync(staff.Id, now));

        var group = new Group();
        var expired = new CompensationNew { DateFromUtc = now.AddDays(-30), DateToUtc = now.AddDays(-1) };
        _db.Context.CustomerGroup.Add(new CustomerGroup { Staff = staff, Group = group });
        _db.Context.GroupCompensation.Add(new GroupCompensation { Group = group, Compensation = expired });
        expired.Rules.Add(new Rule { TimeFrom = TimeSpan.FromHours(8) });
        _db.Context.SaveChanges();
        Assert.Empty(await _repository.GetCompensationRulesAsync(staff.Id, now));

        var active = new CompensationNew { DateFromUtc = now.AddDays(-1) };
        _db.Context.GroupCompensation.Add(new GroupCompensation { Group = group, Compensation = active });
        var product = new DicProductType { id = 0, Name = "Карта" };
        var restaurants = new AllowedRestaurantsGroups { Client = _db.Client, ProductType = product };
        restaurants.AllowedCateringPointClients.Add(new AllowedCateringPointClient
            { Client = _db.Client, CateringPoint = _db.CateringPoint, CreatedByNavigation = _db.User, ProductId = 0 });
        restaurants.AllowedCateringPointClients.Add(new AllowedCateringPointClient
            { Client = _db.Client, CateringPoint = _db.CateringPoint, CreatedByNavigation = _db.User, ProductId = 0, DeletedUtc = now });
        var lunch = new Rule { TimeFrom = TimeSpan.FromHours(12) };
        var lunchProduct = new RuleProduct { ProductType = product };
        lunchProduct.AllowedRestaurants.Add(new AllowedRestaurant { RestaurantGroup = restaurants });
        lunch.RuleProducts.Add(lunchProduct);
        lunch.RuleProducts.Add(new RuleProduct { ProductType = product, IsDeleted = true });
        active.Rules.Add(lunch);
        active.Rules.Add(new Rule { TimeFrom = TimeSpan.FromHours(7) });
        // Rules were added in the order 12:00, 7:00, 9:00. The expected 7:00, 12:00 shows they are
        // sorted by start time and the deleted 9:00 rule is dropped.
        active.Rules.Add(new Rule { TimeFrom = TimeSpan.FromHours(9), IsDeleted = true });
        _db.Context.SaveChanges();
        // Clearing the tracker makes the results show only what the query loads. Otherwise EF
        // would fill RuleProducts from the entities still in memory, and the empty-RuleProducts
        // check could not fail.
        _db.Context.ChangeTracker.Clear();

        var rules = await _repository.GetCompensationRulesAsync(staff.Id, now);
        Assert.Equal(new[] { TimeSpan.FromHours(7), TimeSpan.FromHours(12) }, rules.Select(r => r.TimeFrom));
        Assert.Empty(rules[1].RuleProducts);

        // With includeAllowedRestaurants the deleted rule product and the deleted catering-point
        // link are both absent, leaving one of each.
        rules = await _repository.GetCompensationRulesAsync(staff.Id, now, includeAllowedRestaurants: true);
        var allowed = rules[1].RuleProducts.Single().AllowedRestaurants.Single().RestaurantGroup.AllowedCateringPointClients;
        Assert.Equal(_db.CateringPoint.Id, allowed.Single().CateringPointId);
    }

    [Fact]
    public async Task HistoryAndBatches_ForSynchronisation()
    {
        var from = new DateTime(2026, 3, 1, 10, 0, 0);
        // 19 hours before from, which falls on the previous day.
        var dayBefore = from.AddHours(-19);
        var second = _db.NewStaff("Пётр");
        var third = _db.NewStaff("Анна");
        _db.Staff.CreatedDateUtc = from.AddHours(1);
        second.CreatedDateUtc = from.AddHours(2);
        third.CreatedDateUtc = from.AddHours(-1);
        StaffHistory History(Staff staff, DateTime changed, int updatedBy) => new()
        {
            Staff = staff, Client = _db.Client, UpdatedBy = updatedBy, ChandedDateUtc = changed,
            ChargeRuleId = (short)ChargeRule.Day, CompensationRuleId = (short)ChargeRule.Day
        };
        // Saved before the history rows because History takes a plain user id, which the service
        // user only gets once it is saved.
        var service = new User { Name = "service", NewUserId = Guid.NewGuid() };
        _db.Context.User.Add(service);
        _db.Context.SaveChanges();
        _db.Context.StaffHistory.AddRange(
            History(_db.Staff, dayBefore, _db.User.Id),
            History(_db.Staff, from.AddMinutes(30), service.Id),
            History(second, from.AddHours(3), _db.User.Id));
        _db.Context.SaveChanges();

        // Two staff members were created after from; the third was created an hour before it.
        Assert.Equal(2, await _repository.ReadTotalCountAsync(from));
        // Batches of one: a second argument of 1 returns the first staff member created after
        // from, and 2 returns the next one.
        Assert.Equal("Иван", (await _repository.SelectStaffCreatedAfterAsync(from, 1, 1)).Single().FirstName);
        Assert.Equal("Пётр", (await _repository.SelectStaffCreatedAfterAsync(from, 2, 1)).Single().FirstName);
        Assert.Equal(3, (await _repository.SelectStaffHistoryAsync(new[] { _db.Staff.Id, second.Id })).Length);
        // Expects both rows of the first staff member, newest first, and none of the second staff
        // member's rows.
        Assert.Equal(new[] { from.AddMinutes(30), dayBefore },
            (await _repository.SelectStaffHistoryBeforeIncludingAsync(from, new[] { _db.Staff.Id, second.Id })).Select(h => h.ChandedDateUtc));
        // Expects only the row dated the day before, not the row written by the service user.
        Assert.Equal(dayBefore, (await _repository.SelectStaffHistoryAsync(from, service.Id)).Single().ChandedDateUtc);
        // All three staff members belong to the fixture client, whose time zone is 3; no staff
        // member has time zone 5.
        Assert.Equal(3, (await _repository.SelectStaffByTimeZoneAsync(3)).Length);
        Assert.Empty(await _repository.SelectStaffByTimeZoneAsync(5));
    }
}
