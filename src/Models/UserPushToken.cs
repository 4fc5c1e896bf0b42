/*
 * Stores a push token for one of a user's devices, with created and updated times. A non-null
 * DeletedUtc is the only deletion marker, since this class has no IsDeleted flag.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class UserPushToken
    {
        public UserPushToken()
        {
        }

        public long Id { get; set; }
        public int UserId { get; set; }
        public string FCMToken { get; set; }
        public string DeviceId { get; set; }
        public string DeviceInfo { get; set; }
        public DateTime CreatedUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }
        public DateTime? DeletedUtc { get; set; }

        public virtual User User { get; set; }
    }
}
