/*
 * Provides user account data access over the shared Context: login lookup by name and hashed
 * password, password reset keys, roles, GUID session tokens, refresh tokens, replaced access
 * tokens and profile flags. Every password check and write here goes through CryptoMD5.GetHashMD5,
 * so stored and compared values match. Some methods call SaveChanges themselves. The
 * refresh-token, replaced-token and user-activity methods only stage changes, so a caller must
 * commit them later through the same context. Most user lookups skip rows flagged IsDeleted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.Shared.Enums;
using telmeRex.Utils;

namespace telmeRex.MSSQL.Repositories
{
    public class UserRepository : GenericRepository
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="dbFactory"></param>
        public UserRepository(DbFactory dbFactory) : base(dbFactory)
        {
        }

        public User GetUser(string username, string password)
        {
            // The plain password is hashed before the query because only hashes are stored; the
            // name match ignores case because both sides are lowered.
            password = CryptoMD5.GetHashMD5(password);
            // SingleOrDefault throws if two live users match the same name and hash, rather than
            // picking one.
            return Context.User
                .Include (u => u.User_Role)
                .Include (u => u.Staff)
                .ThenInclude(s => s.Client)
                .SingleOrDefault(u => u.Name.ToLower().Equals(username.ToLower()) && u.Password == password && !u.IsDeleted);
        }

        public User GetUserByName(string name)
        {
            // Staff is included twice so that Client can branch into both BindingCards and City.
            // The name match uses Equals without lowering, so case handling follows the database
            // comparison.
            return Context.User
                .Include(u => u.User_Role)
                .Include(u => u.Staff)
                .ThenInclude(s => s.Client)
                    .ThenInclude(s => s.BindingCards)
                .Include(u => u.Staff)
                .ThenInclude(s => s.Client)
                    .ThenInclude(c => c.City)
                .FirstOrDefault(u => u.Name.Equals(name) && !u.IsDeleted);
        }

        /// <summary>
        /// The user comes back untracked, so changes made to it are not saved through this context
        /// unless it is attached again.
        /// </summary>
        public async Task<User> GetUserByNameAsync(string name) =>
            await Context.User
                .AsNoTracking()
                .Include(u => u.User_Role)
                .Include(u => u.Staff)
                .ThenInclude(s => s.Client)
                .FirstOrDefaultAsync(u => u.Name.Equals(name) && !u.IsDeleted);

        public User GetUserById(int id)
        {
            // BindingCards is loaded on both the client and the staff record.
            return Context.User
                .Include(u => u.Staff)
                .ThenInclude(s => s.Client)
                .ThenInclude(s => s.BindingCards)
                .Include(u => u.Staff)
                .ThenInclude(s => s.BindingCards)
                .FirstOrDefault(u => u.Id == id && !u.IsDeleted);
        }

        public User GetUserByStaffEmail(string email)
        {
            // Both sides are lowered, so the email match ignores case.
            return Context.User
                .Include (u => u.Staff)
                .FirstOrDefault(u => u.Staff.Email.ToLower().Equals(email.ToLower()) && !u.IsDeleted);
        }

        public Guid GetResetPasswordKey(User user)
        {
            // An existing key is reused, so repeated reset requests return the same Guid until
            // UpdatePasswordByResetKeyAsync clears it.
            if (!user.ResetPasswordKey.HasValue)
            {
                //no active reset password key, so we create one
                user.ResetPasswordKey = Guid.NewGuid();
            }
            // The update and the save run even when the key already existed.
            Context.Update(user);
            Context.SaveChanges();
            return user.ResetPasswordKey.Value;
        }

        public User UpdatePassword(User user, string password)
        {
            // ResetPasswordKey is left as it is here, unlike the reset-key path.
            user.Password = CryptoMD5.GetHashMD5(password);
            Context.Update(user);
            Context.SaveChanges();
            return user;
        }

        public async Task UpdatePasswordByResetKeyAsync(User user, string password)
        {
            user.Password = CryptoMD5.GetHashMD5(password);
            // Clearing the key makes it single use: GetUserByResetKeyAsync will no longer find
            // this user by it.
            user.ResetPasswordKey = null;
            Context.Update(user);
            await Context.SaveChangesAsync();
        }

        public IEnumerable<string> GetRoles(int userId)
        {
            // Returns a deferred query, so each enumeration runs it against the database again.
            return Context.User_Role.Where(ur => ur.UserId == userId).Select(ur => ur.RoleId);
        }

        public string GetCurrentRole(int userId)
        {
            // Yields null when the user has no role row marked IsDefault.
            return Context.User_Role
                .FirstOrDefault(ur => ur.UserId == userId && ur.IsDefault)?.RoleId;
        }

        public AccessibleArea GetAccessibleAreaAncestorByUser(int userId)
        {
            // The id travels as a typed SqlParameter rather than as part of the command text.
            SqlParameter userIdParam = new SqlParameter("userId", SqlDbType.Int) { Value = userId };
            // The procedure result is materialized with ToArray before the first row is taken;
            // null comes back when it returns no rows.
            return Context.GetAccessibleAreaAncestorByUser.FromSqlRaw(
                    "EXECUTE [dbo].[GetAccessibleAreaAncestorByUser] @userId"
                    , userIdParam)
                .ToArray()
                .FirstOrDefault();
        }

        public Tokens GetToken(Guid userToken)
        {
            return Context.Tokens.FirstOrDefault(t => t.UserToken == userToken);
        }

        public void SaveToken(Tokens token)
        {
            // Whether the token exists is decided by UserToken; LastDateTimeActive is refreshed on
            // both paths, while RowCreateDateTimeUTC is set only on insert.
            Tokens dbToken = GetToken(token.UserToken);
            token.LastDateTimeActive = DateTime.UtcNow;
            if (dbToken == null)
            {
                token.RowCreateDateTimeUTC = DateTime.UtcNow;
                Add(token);
            }
            else
            {
                // Update marks every property of the passed instance as modified, so fields left
                // unset on it overwrite the stored values.
                Context.Update(token);
            }
            Context.SaveChanges();
        }

        public string CreateToken(string userName, string ipCreated, string lastIpActive)
        {
            // The Guid is stored in plain form, and the caller receives it only after
            // TokenGenerator.Encrypt.
            Tokens token = new Tokens
            {
                UserToken = Guid.NewGuid(),
                UserName = userName,
                IpCreated = ipCreated,
                LastIpActive = lastIpActive,
                IsDeleted = false
            };
            SaveToken(token);
            return TokenGenerator.Encrypt(token.UserToken.ToString());
        }

        public User_RefreshToken AddRefreshToken(int userId, string accessToken, string refreshToken, DateTime expireDateTimeUtc)
        {
            //add a new refresh token to the DB
            User_RefreshToken newRefreshToken = new User_RefreshToken
            {
                RefreshToken = refreshToken,
                RefreshTokenExpiryDateTimeUtc = expireDateTimeUtc,
                AccessToken = accessToken,
                CreatedDateTimeUtc = NDateTime.UtcNow,
                UserId = userId
            };
            // This only stages the row; nothing is written until SaveChanges runs on the same
            // context.
            Context.Add(newRefreshToken);
            return newRefreshToken;
        }

        public void DeleteExpiredRefreshTokens(int userId)
        {
            //expired refresh tokens will never come back to live, so we delete them here
            var expiredTokens = Context.User_RefreshToken
                .Where(urt => urt.UserId == userId && urt.RefreshTokenExpiryDateTimeUtc < NDateTime.UtcNow);
            // Expiry is compared with NDateTime.UtcNow; the removal is staged and not committed
            // here.
            Context.RemoveRange(expiredTokens);
        }

        public void DeleteTokenByAccessToken(int userId, string accessToken)
        {
            //single sign in functionality is implemented to invalidate the existing refresh token
            var usedrefreshTokens = Context.User_RefreshToken.Where(urt => urt.UserId == userId && urt.AccessToken == accessToken);
            // Staged only, like the other refresh-token removals.
            Context.RemoveRange(usedrefreshTokens);
        }

        public void DeleteTokenByRefreshToken(int userId, string refreshToken)
        {
            //every refresh token is used once, no matter if it was valid, invalid or already expired
            var usedrefreshTokens = Context.User_RefreshToken.Where(urt => urt.UserId == userId && urt.RefreshToken == refreshToken);
            Context.RemoveRange(usedrefreshTokens);
        }

        public void DeleteTokens(int userId)
        {
            //for logout purposes delete all user's tokens
            var refreshTokens = Context.User_RefreshToken.Where(urt => urt.UserId == userId);
            Context.RemoveRange(refreshTokens);
        }

        public User_RefreshToken GetRefreshTokenByCurrent(int userId, string refreshToken)
        {
            // Expiry is not checked here, so an expired but matching row is still returned; null
            // means no match.
            return Context.User_RefreshToken.FirstOrDefault(urt => urt.UserId == userId && urt.RefreshToken == refreshToken);
        }

        public bool IsUserActive(string username)
        {
            // True only when the user is live and either has no staff link or its staff record is
            // not deleted.
            return Context.User
                .Include (u => u.Staff)
                .Any(u => u.Name.Equals(username) && !u.IsDeleted && (!u.StaffId.HasValue || !u.Staff.IsDeleted));
        }

        public void SaveNewPersonalAreaRating(sbyte rating, int userId)
        {
            // Each call inserts a new rating row, so ratings build up over time rather than
            // replace one another.
            UserPersonalArea_Rating newRating = new UserPersonalArea_Rating
            {
                UserId = userId,
                DateTimeUtc = DateTime.UtcNow,
                Rating = rating
            };
            Context.Add(newRating);
            Context.SaveChanges();
        }

        public User_ReplacedOldJwtToken AddReplacedOldJwtToken(int userId, string accessToken)
        {
            User_ReplacedOldJwtToken newReplacedOldJwtToken = new User_ReplacedOldJwtToken
            {
                AccessToken = accessToken,
                CreatedDateTimeUtc = NDateTime.UtcNow,
                UserId = userId
            };
            // Staged only; the caller commits it.
            Context.Add(newReplacedOldJwtToken);
            return newReplacedOldJwtToken;
        }

        public async Task<User_ReplacedOldAccessToken> AddReplacedOldAccessTokenAsync(int userId, string accessToken)
        {
            User_ReplacedOldAccessToken token = new User_ReplacedOldAccessToken
            {
                AccessToken = accessToken,
                CreatedDateTimeUtc = NDateTime.UtcNow,
                UserId = userId
            };
            // AddAsync only starts tracking the row; a later SaveChangesAsync writes it.
            await Context.AddAsync(token);
            return token;
        }

        public bool CheckReplacedOldJwtTokenExists(int userId, string accessToken)
        {
            // Searches only User_ReplacedOldJwtToken, so rows added by
            // AddReplacedOldAccessTokenAsync go to a different set and are not seen here.
            return Context.User_ReplacedOldJwtToken.Any(rjt => rjt.UserId == userId && rjt.AccessToken == accessToken);
        }

        public void SaveUserActivity(User user, bool isUserAgreementAccepted, bool hasSeenOnBoarding,
            bool hasSeenMobileOnBoarding, bool isNewUser)
        {
            // The fields are set on the passed user only; nothing is saved here.
            user.IsUserAgreementAccepted = isUserAgreementAccepted;
            user.HasSeenOnBoarding = hasSeenOnBoarding;
            user.HasSeenMobileOnBoarding = hasSeenMobileOnBoarding;
            user.IsNewUser = isNewUser;
            // UpdatedBy is set to the user's own Id, which records the change as a self-update.
            user.UpdatedBy = user.Id;
        }

        /// <summary>
        /// There is no IsDeleted filter here; the result is tracked so
        /// UpdatePasswordByResetKeyAsync can save it, and it is null for an unknown or already
        /// cleared key.
        /// </summary>
        public async Task<User> GetUserByResetKeyAsync(Guid resetKey) =>
            await Context.User
                .Where(x => x.ResetPasswordKey == resetKey)
                .FirstOrDefaultAsync();
    }
}
