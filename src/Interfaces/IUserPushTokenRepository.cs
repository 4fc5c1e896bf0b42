/*
 * Saves, deletes and lists a user's push tokens. A token is saved with its device id and info, and
 * deleted by user id and token.
 */
using telmeRex.MSSQL.Dtos;
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Interfaces;

public interface IUserPushTokenRepository
{
    Task<UserPushToken> SaveTokenAsync(int userId, string fcmToken, string deviceId, string deviceInfo);
    Task DeleteTokenAsync(int userId, string fcmToken);
    Task<IEnumerable<UserPushTokenDto>> GetTokensAsync(int userId);
}
