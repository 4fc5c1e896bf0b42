/*
 * Reads and updates staff records through the EF Core context inherited from GenericRepository,
 * and works out a staff member's spending limit and compensation at a given moment. Single-record
 * lookups eager-load related client, user and card data. The bulk queries for paging and history
 * are untracked. Limit methods combine compensation, max balance, accumulated compensation and the
 * personal Fizik limit. They switch compensation and max balance off by day-off status from
 * DayOffCalendarRepository and by time-of-day windows. Non-fixed compensation is a daily rate
 * multiplied by a work-day count for the period that CalculatedPeriod picks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

using telmeRex.MSSQL;
using telmeRex.MSSQL.Enums.Compensation;
using telmeRex.MSSQL.Helpers;
using telmeRex.MSSQL.Interfaces;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Models.NewCompensation;
using Rule = telmeRex.MSSQL.Models.NewCompensation.Rule;
using telmeRex.Utils;

namespace telmeRex.MSSQL.Repositories
{
    public class StaffRepository : GenericRepository, IStaffRepository
    {
        /// <summary>
        /// Calendar used by the limit methods to decide whether a moment falls on a day off, and to
        /// count work days in a period.
        /// </summary>
        private readonly DayOffCalendarRepository _dayOffCalendarRepository;

        public StaffRepository(DbFactory dbFactory, DayOffCalendarRepository dayOffCalendarRepository)
            : base(dbFactory)
        {
            _dayOffCalendarRepository = dayOffCalendarRepository;
        }


        /// <summary>
        /// Returns null when no staff has this id. Client with city, binding cards and cards are
        /// loaded, so GetChargeRule can read BindingCards on the result.
        /// </summary>
        public Staff GetStaff(int id)
        {
            return Context.Staff
                .Include(s => s.Client)
                .ThenInclude(c => c.City)
                .Include(s => s.BindingCards)
                .Include(s => s.Cards)
                .FirstOrDefault(s => s.Id == id);
        }


        public Staff GetStaffInclude(int staffId)
        {
            return Context.Staff
                .Include(s => s.Client)
                .ThenInclude(c => c.ClientAccounts)
                .ThenInclude(ca => ca.ClientGroup)
                .FirstOrDefault(s => s.Id == staffId);
        }


        /// <summary>
        /// A blank name returns null without querying. Both sides are lowered, so the match ignores
        /// case. Deleted users never match. The staff condition reduces to "!onlyNotDeletedStaff ||
        /// !s.IsDeleted", so passing false also allows deleted staff.
        /// </summary>
        public Staff GetStaffByUserName(string userName, bool onlyNotDeletedStaff = true)
        {
            if (string.IsNullOrWhiteSpace(userName))
                return null;

            return Context.Staff
                .Include(s => s.Users)
                .Include(s => s.Client)
                .ThenInclude(c => c.Client_DeliveryPoint)
                .Include(s => s.Client)
                .ThenInclude(c => c.City)
                .Include(s => s.BindingCards)
                .Include(s => s.Cards)
                .FirstOrDefault(s => s.Users.Any(u => u.Name.ToLower().Equals(userName.ToLower()) && !u.IsDeleted)
                                     && (!onlyNotDeletedStaff || (onlyNotDeletedStaff && !s.IsDeleted)));
        }


        public Staff GetStaffByUserId(int userId, bool onlyNotDeletedStaff = true)
        {
            // Zero is treated as "no user" and short-circuits to null.
            if (userId == 0)
                return null;

            return Context.Staff
                .Include(s => s.Users)
                .Include(s => s.Client)
                .Include(s => s.BindingCards)
                .FirstOrDefault(s => s.Users.Any(u => u.Id == userId && !u.IsDeleted)
                                     && (!onlyNotDeletedStaff || (onlyNotDeletedStaff && !s.IsDeleted)));
        }


        public Task<Staff> GetStaffByNewUserIdAsync(Guid newUserId, bool onlyNotDeletedStaff = true)
        {
            // An empty Guid gives an already completed task holding null, so callers still await
            // normally.
            if (newUserId == Guid.Empty)
                return Task.FromResult<Staff>(null);

            return Context.Staff
                .Include(s => s.Users)
                .Include(s => s.Client)
                .Include(s => s.BindingCards)
                .FirstOrDefaultAsync(s => s.Users.Any(u => u.NewUserId == newUserId && !u.IsDeleted)
                                     && (!onlyNotDeletedStaff || (onlyNotDeletedStaff && !s.IsDeleted)));
        }


        /// <summary>
        /// Finds when the staff's current limit state began within the period. The first query
        /// takes the latest history row after periodStartUtc that differs from the current staff.
        /// The difference can be in limit (MaxBalance, or FizikLimit for Fizik staff), Fizik flag,
        /// Compensation or accumulated sum. The second query takes the earliest row after that one
        /// which matches the current limit, or differs in the other fields. Example: rows at 10:00
        /// with MaxBalance 500 and 12:00 with 700, current 700, period from 09:00; the first query
        /// gives 10:00 and the result is 12:00.
        /// </summary>
        private DateTime? GetLastBalanceChangeDate(Staff staff, DateTime periodStartUtc)
        {
            var prevBalanceChangeDate = Context.StaffHistory
                .Where(sh => sh.StaffId == staff.Id
                             && sh.ChandedDateUtc > periodStartUtc
                             && ((!staff.IsFizik && sh.MaxBalance != staff.MaxBalance)
                                 || (staff.IsFizik && sh.FizikLimit != staff.FizikLimit)
                                 || staff.IsFizik != sh.IsFizik
                                 || sh.Compensation != staff.Compensation
                                 || sh.AccumulatedCompensationSum != staff.AccumulatedCompensationSum))
                .OrderByDescending(sh => sh.ChandedDateUtc)
                .Select(sh => sh.ChandedDateUtc)
                .FirstOrDefault();

            // FirstOrDefault on a DateTime yields DateTime.MinValue when nothing matched. The SQL
            // datetime minimum replaces it so the value can be sent as a query parameter, and it
            // marks "no differing change" for the final check.
            if (prevBalanceChangeDate == DateTime.MinValue)
                prevBalanceChangeDate = SqlDateTime.MinValue.Value;

            var prevStaffStateDate = Context.StaffHistory
                .Where(sh => sh.StaffId == staff.Id
                             && sh.ChandedDateUtc > periodStartUtc
                             && sh.ChandedDateUtc > prevBalanceChangeDate
                             && ((!staff.IsFizik && sh.MaxBalance == staff.MaxBalance)
                                 || (staff.IsFizik && sh.FizikLimit == staff.FizikLimit)
                                 || sh.IsFizik != staff.IsFizik
                                 || sh.Compensation != staff.Compensation
                                 || sh.AccumulatedCompensationSum != staff.AccumulatedCompensationSum))
                .OrderBy(sh => sh.ChandedDateUtc)
                .Select(sh => sh.ChandedDateUtc)
                .FirstOrDefault();

            // If no later matching row exists, the method falls back to the differing change
            // itself, or to null when there was none.
            if (prevStaffStateDate != default)
                return prevStaffStateDate;


            if (prevBalanceChangeDate == SqlDateTime.MinValue.Value)
                return null;

            return prevBalanceChangeDate;
        }


        /// <summary>
        /// Needs staff.BindingCards loaded. A Fizik staff member qualifies for Free when all of
        /// these hold: has a limit, has a non-deleted binding card, is not blocked, and is not on a
        /// new limit. Everyone else gets the stored ChargeRuleId cast to the enum.
        /// </summary>
        public ChargeRule GetChargeRule(Staff staff)
        {
            if (staff.IsFizik
                && staff.FizikLimit != null
                && staff.BindingCards.Any(bc => bc.DateDeletedUtc == null)
                && !staff.IsFizikBlocked
                && !staff.IsNewFizikLimit)
                return ChargeRule.Free;

            return (ChargeRule)staff.ChargeRuleId;
        }

        /// <summary>
        /// Only assigns properties on the passed entity. Nothing is saved here, so the caller must
        /// call SaveChanges.
        /// </summary>
        public void SaveBase(Staff staff, string homeAddress, string phone, string email, int updatedUserId, DateTime updatedDate, string cityName)
        {
            staff.HomeAddress = homeAddress;
            staff.Phone = phone;
            staff.Email = email;

            staff.UpdatedBy = updatedUserId;
            staff.DateUpdatedUtc = updatedDate;

            staff.CityName = cityName;
        }

        public decimal GetCurrentLimit(Staff staff, DateTime dateTimeUtc)
        {
            bool isDayOff = _dayOffCalendarRepository.IsDayOff(dateTimeUtc);

            // Because && binds tighter than ||, compensation counts on a non-day-off, or on a day
            // off only when CompensationOnWeekends holds and the staff is not both accumulating
            // and on ChargeRule.Disable. The time window applies only when both ends are set. It
            // uses the server's local time of day, inclusive at both ends.
            decimal currentCompensation =
                (!isDayOff || staff.CompensationOnWeekends && (!staff.IsCompensationAccumulated || staff.ChargeRuleId != (short)ChargeRule.Disable))
                && (!staff.CompensationTimeStart.HasValue || !staff.CompensationTimeEnd.HasValue
                    || (dateTimeUtc.ToLocalTime().TimeOfDay >= staff.CompensationTimeStart.Value &&
                        dateTimeUtc.ToLocalTime().TimeOfDay <= staff.CompensationTimeEnd.Value))
                    ? staff.Compensation
                    : 0;
            // TimeLimitFrom and TimeLimitTo are minutes from midnight, and zero in either disables
            // the window. Example: 480 and 1080 allow max balance only from 08:00 through 18:00
            // local time.
            decimal currentMaxBalance =
                (!isDayOff || staff.СhargeOnWeekends)
                && (staff.TimeLimitFrom == 0 || staff.TimeLimitTo == 0
                    || (dateTimeUtc.ToLocalTime().TimeOfDay >= TimeSpan.FromMinutes(staff.TimeLimitFrom) &&
                        dateTimeUtc.ToLocalTime().TimeOfDay <= TimeSpan.FromMinutes(staff.TimeLimitTo)))
                    ? staff.MaxBalance
                    : 0;

            // Fizik staff with a limit and a binding card: blocked gives compensation plus
            // accumulated; a new limit adds FizikLimit on top; otherwise FizikLimit alone. The
            // time-gated max balance is ignored here.
            if (staff.IsFizik && staff.FizikLimit != null && staff.BindingStaffCard != null)
            {
                if (staff.IsFizikBlocked)
                    return currentCompensation + staff.AccumulatedCompensationSum;

                if (staff.IsNewFizikLimit)
                    return currentCompensation + staff.AccumulatedCompensationSum + staff.FizikLimit.Value;

                return staff.FizikLimit.Value;
            }

            if (staff.IsCompensationAccumulated)
                return currentCompensation + staff.AccumulatedCompensationSum;

            // Otherwise the larger of compensation plus accumulated and max balance. Example:
            // compensation 300, accumulated 50, max 1000 gives 1000. On a day off without
            // СhargeOnWeekends, max becomes 0 and the result is 350.
            if (currentCompensation + staff.AccumulatedCompensationSum >= currentMaxBalance)
                return currentCompensation + staff.AccumulatedCompensationSum;

            return currentMaxBalance;
        }

        /// <summary>
        /// Same idea as GetCurrentLimit, but fixed to the current moment and also returning the
        /// parts through out parameters. Local time comes from staff.ToLocal rather than the server
        /// zone. The day-off check receives that local value.
        /// </summary>
        public decimal GetCurrentLimitSums(Staff staff, out decimal currentCompensation, out decimal currentMaxBalance, out decimal? currentFizikLimit, out decimal? currentOrganisationLimit)
        {
            DateTime currentUtcDateTime = DateTime.UtcNow;
            DateTime localCurrentDateTime = staff.ToLocal(currentUtcDateTime);

            bool isDayOff = _dayOffCalendarRepository.IsDayOff(localCurrentDateTime);

            // Unlike GetCurrentLimit, weekend compensation depends only on CompensationOnWeekends,
            // not on the accumulation or charge-rule settings.
            currentCompensation =
                (!isDayOff || staff.CompensationOnWeekends)
                && (!staff.CompensationTimeStart.HasValue || !staff.CompensationTimeEnd.HasValue
                    || (localCurrentDateTime.TimeOfDay >= staff.CompensationTimeStart.Value &&
                        localCurrentDateTime.TimeOfDay <= staff.CompensationTimeEnd.Value))
                    ? staff.Compensation
                    : 0;
            // Written as the negation of GetCurrentLimit's max-balance test. It is zero on an
            // unpaid day off, or when both window ends are set and now lies outside them.
            currentMaxBalance =
                (isDayOff && !staff.СhargeOnWeekends)
                || (staff.TimeLimitFrom != 0 && staff.TimeLimitTo != 0
                    && (localCurrentDateTime.TimeOfDay < TimeSpan.FromMinutes(staff.TimeLimitFrom) ||
                        localCurrentDateTime.TimeOfDay > TimeSpan.FromMinutes(staff.TimeLimitTo)))
                    ? 0
                    : staff.MaxBalance;

            // Null unless the staff is Fizik with a limit and a binding card. That is the same
            // condition the return branch below tests.
            currentFizikLimit = (staff.IsFizik && staff.FizikLimit != null && staff.BindingStaffCard != null) ? staff.FizikLimit.Value : null;
            // Set only for non-Fizik-limit, unblocked staff. It is max balance minus compensation,
            // so 1000 and 300 give 700. It goes negative when compensation exceeds max balance.
            currentOrganisationLimit = !currentFizikLimit.HasValue && !staff.IsFizikBlocked ? currentMaxBalance - currentCompensation : null;

            if (staff.IsFizik && staff.FizikLimit != null && staff.BindingStaffCard != null)
            {
                // A blocked Fizik staff member keeps compensation plus accumulated but loses the
                // Fizik limit part.
                return currentCompensation + staff.AccumulatedCompensationSum + (!staff.IsFizikBlocked ? currentFizikLimit.GetValueOrDefault() : 0);
            }

            if (currentMaxBalance <= currentCompensation + staff.AccumulatedCompensationSum)
                return currentCompensation + staff.AccumulatedCompensationSum;

            return currentMaxBalance;
        }

        /// <summary>
        /// Treats the argument as already local for both the day-off check and the time window, and
        /// always adds the accumulated sum.
        /// </summary>
        public decimal GetCompensation(Staff staff, DateTime dateTimeLocal)
        {
            decimal currentCompensation =
                (!_dayOffCalendarRepository.IsDayOff(dateTimeLocal) || staff.CompensationOnWeekends)
                 && (!staff.CompensationTimeStart.HasValue || !staff.CompensationTimeEnd.HasValue
                     || (dateTimeLocal.TimeOfDay >= staff.CompensationTimeStart.Value &&
                         dateTimeLocal.TimeOfDay <= staff.CompensationTimeEnd.Value))
                     ? staff.Compensation
                     : 0;

            return currentCompensation + staff.AccumulatedCompensationSum;
        }

        public decimal GetLimitForDate(Staff staff, DateTime dateTimeLocal)
        {
            // Non-fixed types use the daily rate over the whole period containing the date. Fixed
            // staff go through GetCurrentLimit. ToUniversalTime treats an Unspecified kind as
            // local, and GetCurrentLimit converts back with ToLocalTime.
            if (staff.CompensationType != CompensationType.Fixed)
                return CalculateCompensation_InPeriodByDate(staff, dateTimeLocal) + staff.AccumulatedCompensationSum;

            return GetCurrentLimit(staff, dateTimeLocal.ToUniversalTime());
        }

        /// <summary>
        /// для определенной даты
        /// </summary>
        private decimal CalculateCompensation_InPeriodByDate(Staff savedStaff, DateTime dateTime)
        {
            // Without a daily rate the period compensation is zero.
            if (savedStaff.DailyCompensation == null)
                return 0;

            // The period comes from CompensationRuleId, read as a ChargeRule. ChargeRuleId is not
            // used for this. Example: 21 work days at 250 per day gives 5250.
            var period = CalculatedPeriod.GetPeriodByRule(dateTime, (ChargeRule) savedStaff.CompensationRuleId);
            return GetWorkDaysCount(savedStaff, savedStaff.CalculateForWeekends, period.Start.Date, period.End.Date) *
                   savedStaff.DailyCompensation.GetValueOrDefault();
        }
        
        /// <summary>
        /// с указанной даты по конец действующего расчетного периода
        /// </summary>
        public decimal CalculateCompensation_FromDate(Staff savedStaff, DateTime start)
        {
            if (savedStaff.DailyCompensation == null)
                return 0;

            var period = CalculatedPeriod.GetPeriodByRule(start, (ChargeRule) savedStaff.CompensationRuleId);
            // Counts from the start's date through the period end, inclusive. When WorkDaysCount
            // is set, that fixed count is returned regardless of start, so the result is not
            // reduced.
            return GetWorkDaysCount(savedStaff, savedStaff.CalculateForWeekends, start.Date, period.End.Date) *
                   savedStaff.DailyCompensation.GetValueOrDefault();
        }

        /// <summary>
        /// Если в WorkDaysCount не задано кол-во рабочих дней, то получаем из календаря
        /// </summary>
        private int GetWorkDaysCount(Staff staff, bool calculateForWeekends, DateTime periodStart, DateTime periodEnd)
        {
            // A stored WorkDaysCount overrides both the calendar and the weekend flag.
            if (staff.WorkDaysCount != null)
                return staff.WorkDaysCount.GetValueOrDefault();

            if (calculateForWeekends)
                return (periodEnd - periodStart).Days + 1;

            return _dayOffCalendarRepository.GetWorkDaysCount(periodStart, periodEnd);
        }

        /// <summary>
        /// Unlike GetLimitForDate, it leaves out the accumulated sum. For fixed staff it returns
        /// Compensation without checking day off or time window.
        /// </summary>
        public decimal GetCompensationForDate(Staff staff, DateTime dateTimeLocal)
        {
            if (staff.CompensationType != CompensationType.Fixed)
                return CalculateCompensation_InPeriodByDate(staff, dateTimeLocal);

            return staff.Compensation;
        }

        /// <summary>
        /// Counts the whole period containing dateInPeriod, ignoring any stored WorkDaysCount, and
        /// narrows the result to short.
        /// </summary>
        private short GetWorkDaysCountByCalendar(short compensationRuleId, bool calculateForWeekends, DateTime dateInPeriod)
        {
            var period = CalculatedPeriod.GetPeriodByRule(dateInPeriod, (ChargeRule)compensationRuleId);

            return (short)(calculateForWeekends ? (period.End - period.Start).Days + 1 : _dayOffCalendarRepository.GetWorkDaysCount(period.Start, period.End));
        }

        public IList<Staff_FutureSetting> GetStaff_FutureSettingList(int staffId, DateTime fromDateUtc, DateTime toDateUtc)
        {
            // Only pending settings qualify: neither deleted nor processed, with a start inside
            // the inclusive range. The result is materialised immediately.
            return Context.Staff_FutureSetting
                .Where(sf => sf.StaffId == staffId && sf.DeletedDateUtc == null && sf.ProcessedDateUtc == null && sf.StartDateTimeUtc >= fromDateUtc && sf.StartDateTimeUtc <= toDateUtc)
                .ToList();
        }

        public void SavePhone(int staffId, string phoneNumber, int userUpdatedBy)
        {
            var staff = GetStaff(staffId);

            // The stored phone is compared with the StringToPhone result, so update metadata
            // changes only when that converted value differs.
            var newPhone = phoneNumber.StringToPhone();

            if (staff.Phone != newPhone)
            {
                staff.Phone = newPhone;
                staff.DateUpdatedUtc = NDateTime.UtcNow;
                staff.UpdatedBy = userUpdatedBy;
            }

            // Runs even when nothing changed on the staff, and flushes any other pending changes
            // tracked by the same context.
            Context.SaveChanges();
        }

        public GetChargesReportResult[] GetChargesReport(int staffId, DateTime fromUtc, DateTime toUtc)
        {
            // Parameter names must match the @ placeholders in the EXECUTE text. Values travel as
            // typed parameters rather than being spliced into SQL.
            var paramStaffId = new SqlParameter("staffId", SqlDbType.Int) { Value = staffId };
            var paramDateFromUtc = new SqlParameter("dateFromUtc", SqlDbType.DateTime) { Value = fromUtc };
            var paramDateToUtc = new SqlParameter("dateToUtc", SqlDbType.DateTime) { Value = toUtc };

            return Context.GetChargesReport
                .FromSqlRaw("EXECUTE [dbo].[GetChargesReport] @staffId, @dateFromUtc, @dateToUtc", paramStaffId, paramDateFromUtc, paramDateToUtc)
                .ToArray();
        }

        public Staff GetStaffByCardId(long cardId)
        {
            // Deleted cards never match. Staff deletion is not checked.
            return Context.Staff
                .Include(s => s.Cards)
                .FirstOrDefault(s => s.Cards.Any(c => c.Id == cardId && !c.IsDeleted));
        }

        public IEnumerable<GetUsedCompensationInPeriodResult> GetUsedCompensationInPeriod(int staffId, DateTime dateFrom, DateTime dateTo)
        {
            var paramStaffId = new SqlParameter("staffId", SqlDbType.Int) { Value = staffId };
            var paramDateFrom = new SqlParameter("periodStartDateTimeUtc", SqlDbType.DateTime) { Value = dateFrom };
            var paramDateTo = new SqlParameter("periodEndDateTimeUtc", SqlDbType.DateTime) { Value = dateTo };

            // AsEnumerable defers execution: the function runs only when the caller enumerates, so
            // the context must still be usable then.
            return Context.GetUsedCompensationInPeriod
                .FromSqlRaw("select * from [dbo].[GetUsedCompensationInPeriod](@staffId, @periodStartDateTimeUtc, @periodEndDateTimeUtc)",
                    paramStaffId, paramDateFrom, paramDateTo)
                .AsEnumerable();
        }

        public IEnumerable<Staff_Vacation> GetIntersectedVacationRecords(int staffId, DateTime from, DateTime to)
        {
            // The four inclusive tests cover every overlap: start inside the vacation, end inside
            // it, vacation starting inside the range, and vacation ending inside it. Cancelled
            // vacations are excluded, and the query is deferred.
            return Context.Staff_Vacation
                .Where(sv => sv.StaffId == staffId && !sv.CanceledDate.HasValue
                    && ((from >= sv.DateFrom && from <= sv.DateTo)
                        || (to >= sv.DateFrom && to <= sv.DateTo)
                        || (sv.DateFrom >= from && sv.DateFrom <= to)
                        || (sv.DateTo >= from && sv.DateTo <= to)));
        }

        public Staff_Vacation GetCurrentVacation(int staffId, DateTime date)
        {
            // With no ordering, overlapping uncancelled vacations give no defined choice; no match
            // gives null.
            return Context.Staff_Vacation
                .FirstOrDefault(sv => sv.StaffId == staffId && !sv.CanceledDate.HasValue && date >= sv.DateFrom && date <= sv.DateTo);
        }

        /// <summary>
        /// Resolves rules in three steps: the staff's non-deleted groups, then one active
        /// compensation valid at dateUtc, then its non-deleted rules ordered by TimeFrom. Either
        /// earlier step finding nothing yields an empty list.
        /// </summary>
        public async Task<List<Rule>> GetCompensationRulesAsync(int staffId, DateTime dateUtc, bool includeAllowedRestaurants = false)
        {
            var groupsId =
                await Context.CustomerGroup.AsNoTracking().Where(g => g.StaffId == staffId && !g.IsDeleted).Select(g => g.GroupId)
                    .ToListAsync();
            if (!groupsId.Any())
                return new List<Rule>();

            // FirstOrDefaultAsync without ordering picks an arbitrary compensation when several
            // groups have a valid one. Zero (default) means none was found.
            var compensationId =
                await Context.GroupCompensation.AsNoTracking()
                    .Include(gc => gc.Compensation)
                    .Where(gc => groupsId.Contains(gc.GroupId) && !gc.IsDeleted && !gc.Compensation.IsDeleted && gc.Compensation.DateFromUtc <= dateUtc && (gc.Compensation.DateToUtc == null || gc.Compensation.DateToUtc >= dateUtc))
                    .Select(gc => gc.Compensation.Id)
                    .FirstOrDefaultAsync();
            if (compensationId == default)
                return new List<Rule>();

            var query = Context.Rules.AsNoTracking();
            if (includeAllowedRestaurants)
            {
                // Filtered includes load only non-deleted products and allowed restaurants, and
                // catering-point clients without a deletion date.
                query = query
                    .Include(r => r.RuleProducts.Where(rp => !rp.IsDeleted))
                    .ThenInclude(rp => rp.AllowedRestaurants.Where(ar => !ar.IsDeleted))
                    .ThenInclude(ar => ar.RestaurantGroup)
                    .ThenInclude(rg => rg.AllowedCateringPointClients.Where(cpc => cpc.DeletedUtc == null));
            }

            return await query.Where(r => !r.IsDeleted && r.CompensationId == compensationId).OrderBy(r => r.TimeFrom).ToListAsync();
        }

        /// <summary>
        /// Получает состояния сотрудников до даты fromUtc,
        /// определяемые только по дню и часу.
        /// </summary>
        public Task<StaffHistory[]> SelectStaffHistoryBeforeIncludingAsync(DateTime fromUtc, int[] staffIds)
        {
            // The cutoff is the start of the hour after fromUtc, so 14:37 includes everything
            // before 15:00. Rows for all given staff come back together, newest first, not reduced
            // per staff.
            return Context.StaffHistory.AsNoTracking().Where(sh => staffIds.Contains(sh.StaffId)
                                                                   && sh.ChandedDateUtc < fromUtc.Date.AddHours(fromUtc.Hour + 1)
                                                                   && !sh.IsDeleted)
                .OrderByDescending(sh => sh.ChandedDateUtc)
                .ToArrayAsync();
        }

        public Task<Staff[]> SelectStaffCreatedAfterAsync(DateTime fromUtc, int page, int batchSize)
        {
            // Shares the query with ReadTotalCountAsync, so counts and pages agree. Ordering by
            // creation time gives the pages a fixed sequence.
            return SelectStaffCreatedAfterAsync(fromUtc).SkipTake(page, batchSize).ToArrayAsync();
        }

        public Task<int> ReadTotalCountAsync(DateTime fromUtc)
        {
            return SelectStaffCreatedAfterAsync(fromUtc).CountAsync();
        }

        private IQueryable<Staff> SelectStaffCreatedAfterAsync(DateTime fromUtc)
        {
            // Strictly later than fromUtc, deleted staff included, with client and city loaded.
            return Context.Staff.AsNoTracking()
                .Include(s => s.Client)
                .ThenInclude(c => c.City)
                .Where(s => s.CreatedDateUtc > fromUtc)
                .OrderBy(s => s.CreatedDateUtc);
        }

        public Task<StaffHistory[]> SelectStaffHistoryAsync(int[] staffIds)
        {
            // Returns all history rows for the given staff, deleted rows included.
            return Context.StaffHistory.AsNoTracking()
                .Where(s => staffIds.Contains(s.StaffId))
                .ToArrayAsync();
        }

        public Task<Staff[]> SelectStaffByTimeZoneAsync(int timeZone)
        {
            // Non-deleted staff whose client's city has the given time-zone value.
            return Context.Staff.AsNoTracking()
                .Include(s => s.Client)
                .ThenInclude(c => c.City)
                .Where(s => s.Client.City.TimeZone == timeZone && !s.IsDeleted)
                .ToArrayAsync();
        }

        public Task<StaffHistory[]> SelectStaffHistoryAsync(DateTime fromUtc, int serviceUserId)
        {
            // Keeps staff that the service user changed within [fromUtc, fromUtc+1h]. For each,
            // returns its latest history row written by anyone else. The element is null when
            // every row for that staff came from the service user.
            return Context.StaffHistory.AsNoTracking()
                .GroupBy(sh => sh.StaffId)
                .Where(g => g.Any(x => x.UpdatedBy == serviceUserId
                    && x.ChandedDateUtc >= fromUtc && x.ChandedDateUtc <= fromUtc.AddHours(1)))
                .Select(g => g
                    .Where(x => x.UpdatedBy != serviceUserId)
                    .OrderByDescending(x => x.ChandedDateUtc)
                    .FirstOrDefault())
                .ToArrayAsync();
        }

        public Task<Dtos.Staff.StaffWithClient> GetStaffWithClientByUserNameAsync(string userName, bool onlyNotDeletedStaff = true)
        {
            if (string.IsNullOrWhiteSpace(userName))
                return Task.FromResult<Dtos.Staff.StaffWithClient>(null);

            // Same filter as GetStaffByUserName but untracked and projected by
            // StaffMapper.ToStaffWithClient. A blank name gives a completed task holding null.
            return Dtos.Staff.StaffMapper.ToStaffWithClient(Context.Staff.AsNoTracking()
                .Where(s => s.Users.Any(u => u.Name.ToLower().Equals(userName.ToLower()) && !u.IsDeleted)
                            && (!onlyNotDeletedStaff || (onlyNotDeletedStaff && !s.IsDeleted))))
                .FirstOrDefaultAsync();
        }
    }
}
