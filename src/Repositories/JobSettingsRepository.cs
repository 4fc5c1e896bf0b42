/*
 * Works out when a notification job of a given type last ran. It takes the unprocessed JobSettings
 * row of that type with the earliest NextProcessDateTime, read without tracking. It then steps
 * back one configured period from that next run time and returns the result in UTC, or null when
 * no such row exists.
 */
using telmeRex.MSSQL.Interfaces;
using telmeRex.MSSQL.Models;
using Microsoft.EntityFrameworkCore;
using telmeRex.Utils;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace telmeRex.MSSQL.Repositories
{
    public class JobSettingsRepository : GenericRepository, IJobSettingsRepository
    {
        public JobSettingsRepository(DbFactory dbFactory)
            : base(dbFactory)
        {
        }

        public async Task<DateTime?> GetLastProcessDateTimeUtcAsync(NotificationTypes notificationType)
        {
            var job = await Context.JobSettings.AsNoTracking()
                .Where(js => js.Type == (int)notificationType && !js.IsProcessed)
                .OrderBy(js => js.NextProcessDateTime)
                .FirstOrDefaultAsync();

            return GetLastProcessDateTime(job);
        }

        /// <summary>
        /// Period is counted in units chosen by PeriodType. For example, Week with Period 2 and a
        /// next run on the 15th gives the 1st, 14 days earlier. Month uses calendar months, None
        /// returns the next run time unchanged, and an unknown type throws. ToUniversalTime treats
        /// an Unspecified value as local time.
        /// </summary>
        private DateTime? GetLastProcessDateTime(JobSettings job)
        {
            if (job == null)
            {
                return null;
            }

            var localLastProcessDateTime = (Utils.Utility.JobPeriodType)job.PeriodType switch
            {
                Utility.JobPeriodType.None => job.NextProcessDateTime,
                Utility.JobPeriodType.Minute => job.NextProcessDateTime.AddMinutes(-job.Period),
                Utility.JobPeriodType.Hour => job.NextProcessDateTime.AddHours(-job.Period),
                Utility.JobPeriodType.Day => job.NextProcessDateTime.AddDays(-job.Period),
                Utility.JobPeriodType.Week => job.NextProcessDateTime.AddDays(-7 * job.Period),
                Utility.JobPeriodType.Month => job.NextProcessDateTime.AddMonths(-job.Period),
                _ => throw new ArgumentOutOfRangeException(nameof(job.PeriodType), job.PeriodType, $"PeriodType ({job.PeriodType}) doesn't exist"),
            };

            return localLastProcessDateTime.ToUniversalTime();
        }
    }
}
