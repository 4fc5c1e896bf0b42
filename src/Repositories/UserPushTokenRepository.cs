/*
 * Keeps one push token row per device in UserPushTokens. SaveTokenAsync inserts or updates by
 * DeviceId, DeleteTokenAsync soft-deletes by stamping DeletedUtc, and GetTokensAsync returns only
 * rows whose DeletedUtc is unset. The link between them is soft deletion: a later save for the
 * same device clears DeletedUtc and revives the row, so it shows up in reads again. Each write
 * method commits its own changes before it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Interfaces;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Dtos;

namespace telmeRex.MSSQL.Repositories
{
    public class UserPushTokenRepository : GenericRepository, IUserPushTokenRepository
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="dbFactory"></param>
        public UserPushTokenRepository(DbFactory dbFactory) : base(dbFactory)
        {
        }

        /// <summary>
        /// Save user push token
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="fcmToken"></param>
        /// <param name="deviceId"></param>
        /// <param name="deviceInfo"></param>
        /// <returns></returns>
        public async Task<UserPushToken> SaveTokenAsync(int userId, string fcmToken, string deviceId, string deviceInfo)
        {
            // The lookup uses DeviceId alone, not the user, so a device keeps a single row across
            // users; if several rows shared a DeviceId, the first match would be the one updated.
            var existingToken = await Context.UserPushTokens
                .FirstOrDefaultAsync(x => x.DeviceId == deviceId);

            if (existingToken != null)
            {
                existingToken.FCMToken = fcmToken;
                existingToken.DeviceInfo = deviceInfo;
                existingToken.UpdatedUtc = DateTime.UtcNow;
                // Clearing DeletedUtc revives a row that DeleteTokenAsync soft-deleted earlier.
                existingToken.DeletedUtc = null;
                // Reassigning UserId gives the device to whoever registered last: a device saved
                // by user 5 and then by user 7 ends up owned by 7.
                existingToken.UserId = userId;
            }
            else
            {
                // The new row takes CreatedUtc and UpdatedUtc from two separate DateTime.UtcNow
                // reads, so the two can differ slightly.
                existingToken = new UserPushToken
                {
                    UserId = userId,
                    FCMToken = fcmToken,
                    DeviceId = deviceId,
                    CreatedUtc = DateTime.UtcNow,
                    UpdatedUtc = DateTime.UtcNow,
                    DeviceInfo = deviceInfo
                };

                Add(existingToken);
            }

            // Commits either the edits to the tracked existing row or the newly added one.
            await Context.SaveChangesAsync();
            return existingToken;
        }

        /// <summary>
        /// Delete user push token (soft)
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="fcmToken"></param>
        /// <returns></returns>
        public async Task DeleteTokenAsync(int userId, string fcmToken)
        {
            // A row must match both the user and the token, and rows already deleted are skipped,
            // so repeated calls keep the first deletion time; with no match nothing changes, but
            // SaveChangesAsync still runs.
            var tokens = await Context.UserPushTokens
                .Where(x => x.UserId == userId && x.FCMToken == fcmToken && x.DeletedUtc == null)
                .ToListAsync();

            foreach (var token in tokens)
                token.DeletedUtc = token.UpdatedUtc = DateTime.UtcNow;

            await Context.SaveChangesAsync();
        }

        /// <summary>
        /// Get user push tokens
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task<IEnumerable<UserPushTokenDto>> GetTokensAsync(int userId)
        {
            // Tracking is off because rows are only projected into DTOs; the result is an empty
            // array when the user has no live tokens.
            return await Context.UserPushTokens
                .AsNoTracking()
                .Where(x => x.UserId == userId && !x.DeletedUtc.HasValue)
                .Select(x => new UserPushTokenDto
                {
                    Id = x.Id,
                    DeviceId = x.DeviceId,
                    FCMToken = x.FCMToken,
                    DeviceInfo = x.DeviceInfo
                })
                .ToArrayAsync();
        }
    }
}
