/*
 * Answers day-off questions from the DayOffCalendar table by comparing calendar dates only. It
 * counts work days in a range by subtracting the stored days off from the range's calendar days.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Interfaces;
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Repositories;

public class DayOffCalendarRepository : GenericRepository, IDayOffCalendarRepository
{
    public DayOffCalendarRepository(DbFactory dbFactory) : base(dbFactory)
    {
    }

    public bool IsDayOff(DateTime date)
    {
        return Context.DayOffCalendar.Any(d => d.Date == date.Date);
    }

    public Task<bool> IsDayOffAsync(DateTime date)
    {
        return Context.DayOffCalendar.AnyAsync(d => d.Date == date.Date);
    }

    public int GetWorkDaysCount(DateTime timeFrom, DateTime timeTo)
    {
        var dateFrom = timeFrom.Date;
        // The end is exclusive at the next midnight, so both end days count: 10:00 on day 1 to
        // 09:00 on day 3 gives 3 days, minus any days off stored in that span.
        var dateTo = timeTo.Date.AddDays(1);
        var daysOff = Context.DayOffCalendar
            .Count(d => d.Date >= dateFrom && d.Date < dateTo);
        var daysCount = (dateTo - dateFrom).Days;
        if ((timeTo - timeFrom).TotalDays > daysCount)
            daysCount++;
        return daysCount - daysOff;
    }

    public IEnumerable<DateTime> GetDaysOffInPeriod(DateTime dateFrom, DateTime dateTo)
    {
        return Context.DayOffCalendar
            .Where(d => dateFrom <= d.Date && d.Date <= dateTo)
            .Select(d => d.Date)
            .ToList();
    }
}
