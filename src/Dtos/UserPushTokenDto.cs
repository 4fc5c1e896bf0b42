/*
 * Carries one device's push token record: its id, device identifier, token and device description.
 */
namespace telmeRex.MSSQL.Dtos;

public class UserPushTokenDto
{
    public long Id { get; set; }

    public string DeviceId { get; set; }

    public string FCMToken { get; set; }

    public string DeviceInfo { get; set; }
}
