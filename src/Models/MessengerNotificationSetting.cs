/*
 * A messenger channel setting, optionally tied to one catering point. It holds a messenger name,
 * an optional Telegram channel id, an invite link, a deleted flag and a type id. Its sends
 * collection starts empty.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class MessengerNotificationSetting
    {
        public MessengerNotificationSetting()
        {
            MessengerNotificationSends = new HashSet<MessengerNotificationSend>();
        }

        public int Id { get; set; }
        public int? CateringPointId { get; set; }
        public string Messenger { get; set; }
        /// <summary>
        /// The channel id is a nullable long, wide enough for 64-bit channel ids.
        /// </summary>
        public long? TelegramChannelId { get; set; }
        public string InviteLink { get; set; }
        public bool Deleted { get; set; }
        public short TypeId { get; set; }

        public virtual CateringPoint CateringPoint { get; set; }
        public virtual ICollection<MessengerNotificationSend> MessengerNotificationSends { get; set; }
    }
}
