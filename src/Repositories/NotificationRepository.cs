/*
 * Provides data access for user notifications, Telegram messenger settings, unsubscribes and
 * templates, all through the Context and Add inherited from GenericRepository. Per-user delivery
 * state lives in NotificationDetail rows: GetNotificationDetail finds or creates one, and the
 * shown and read setters update it and save. Some writers save at once and AddUnsubscribesAsync
 * does not, so its caller must save. IsStaffAvailableForNotification combines the unsubscribe
 * lookups, a client flag and the user agreement to decide whether a staff member may be notified.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace telmeRex.MSSQL.Repositories
{
    public class NotificationRepository : GenericRepository
    {
        public NotificationRepository(DbFactory dbFactory) : base(dbFactory)
        {

        }

        /// <summary>
        /// The three values are passed as typed named parameters to the stored procedure, and
        /// ToArray runs the call before returning.
        /// </summary>
        public IEnumerable<GetNotificationsForUserResult> GetNotificationsForUser(string username, DateTime timeUtc, int dicNotificationContentTypeId)
        {
            SqlParameter usernameParameter = new SqlParameter("Username", SqlDbType.NVarChar)
            {
                Value = username
            };

            SqlParameter timeUtcParameter = new SqlParameter("TimeUtc", SqlDbType.DateTime2)
            {
                Value = timeUtc
            };

            SqlParameter dicNotificationContentTypeIdParameter = new SqlParameter("DicNotificationContentTypeId", SqlDbType.Int)
            {
                Value = dicNotificationContentTypeId
            };

            return Context
                .GetNotificationsForUser
                .FromSqlRaw("EXECUTE [dbo].[GetNotificationsForUser] @Username, @TimeUtc, @DicNotificationContentTypeId", usernameParameter, timeUtcParameter, dicNotificationContentTypeIdParameter)
                .ToArray();
        }

        /// <summary>
        /// Returns an unexecuted query for delivery types linked to the notification through the
        /// Notification_NotificationDeliveryType join rows.
        /// </summary>
        public IEnumerable<DicNotificationDeliveryType> GetDeliveryTypesByNotificationId(int id)
        {
            return Context.DicNotificationDeliveryType
                .Where(ndt => ndt.Notification_NotificationDeliveryType.Any(n => n.NotificationId == id));
        }

        /// <summary>
        /// Get-or-create for the notification and user pair. A new record is only added to the
        /// context, not saved, so the shown and read setters persist it with their own SaveChanges.
        /// SingleOrDefault throws if the pair has more than one row.
        /// </summary>
        public NotificationDetail GetNotificationDetail(int notificationId, int userId, DateTime timeUtc)
        {
            NotificationDetail notificationDetail = Context.NotificationDetail
                .SingleOrDefault(nd => nd.NotificationId == notificationId && nd.UserId == userId);

            if (notificationDetail != null)
            {
                return notificationDetail;
            }

            notificationDetail = new NotificationDetail
            {
                NotificationId = notificationId,
                UserId = userId,
                CreatedUtc = timeUtc,
                SentUtc = null,
                SentCount = 0,
                ReadUtc = null,
                ReadCount = 0,
                IsNotSendAgain = false
            };

            this.Add(notificationDetail);

            return notificationDetail;
        }

        /// <summary>
        /// For example, a record with SentCount 2 becomes 3 with SentUtc set to timeUtc. A record
        /// created here gets CreatedUtc and SentUtc both equal to timeUtc and a SentCount of 1.
        /// </summary>
        public void SetNotificationWasShown(int notificationId, int userId, DateTime timeUtc)
        {
            NotificationDetail notificationDetail = GetNotificationDetail(notificationId, userId, timeUtc);

            notificationDetail.SentUtc = timeUtc;
            notificationDetail.SentCount++;

            Context.SaveChanges();
        }

        /// <summary>
        /// Each call increments ReadCount and replaces IsNotSendAgain with the latest
        /// isNotShowAgain value.
        /// </summary>
        public void SetNotificationWasRead(int notificationId, int userId, bool isNotShowAgain, DateTime timeUtc)
        {
            NotificationDetail notificationDetail = GetNotificationDetail(notificationId, userId, timeUtc);

            notificationDetail.ReadUtc = timeUtc;
            notificationDetail.ReadCount++;
            notificationDetail.IsNotSendAgain = isNotShowAgain;

            Context.SaveChanges();
        }

        /// <summary>
        /// First non-deleted setting bound to this catering point, or null.
        /// </summary>
        public MessengerNotificationSetting GetMessengerSettings(int cateringPointId)
        {
            return Context.MessengerNotificationSetting
                .FirstOrDefault(cmn => cmn.CateringPointId == cateringPointId && !cmn.Deleted);
        }
        /// <summary>
        /// Looks up the type-level setting, meaning a non-deleted row with no catering point and
        /// the matching type.
        /// </summary>
        public MessengerNotificationSetting GetMessengerSettings(MessengerNotificationType type)
        {
            return Context.MessengerNotificationSetting
                .FirstOrDefault(cmn => !cmn.Deleted && !cmn.CateringPointId.HasValue && cmn.TypeId == (short)type);
        }

        /// <summary>
        /// The messenger is always Telegram, and the row is saved before return so its generated
        /// values are available to the caller.
        /// </summary>
        public MessengerNotificationSetting CreateMessengerSettings(long? channelId, string inviteLink, MessengerNotificationType type)
        {
            var s = new MessengerNotificationSetting();
            s.TelegramChannelId = channelId;
            s.InviteLink = inviteLink;
            s.Messenger = "Telegram";
            s.TypeId = (short)type;
            Add(s);
            Context.SaveChanges();

            return s;
        }
        /// <summary>
        /// The timestamp comes from NDateTime.UtcNow rather than a parameter. Each file is wrapped
        /// in a join row, and one SaveChanges stores the message together with its attachment
        /// links. The attachments argument must not be null, because the foreach would throw.
        /// </summary>
        public void SaveMessengerNotification(string text, IEnumerable<FileStore> attachments, MessengerNotificationSetting messengerSettings)
        {
            var send = new MessengerNotificationSend
            {
                Message = text,
                CreatedDateUtc = NDateTime.UtcNow,
                MessengerNotificationSettings = messengerSettings
            };

            foreach (var f in attachments)
            {
                send.MessengerNotificationSend_Attachment.Add(new MessengerNotificationSend_Attachment
                {
                    Attachment = f
                });
            }
            Add(send);
            Context.SaveChanges();
        }

        /// <summary>
        /// A notification counts as unsubscribed if a non-deleted record exists either for this
        /// staff member or for the staff member's client.
        /// </summary>
        private bool IsNotificationUnsubscribed(Staff staff, NotificationTypes notificationType)
        {
            return Context.UnsubscribedNotification
                .Any(n => n.StaffId == staff.Id && n.NotificationTypeId == (int)notificationType && n.IsDeleted == false)
                || Context.UnsubscribedNotificationClient
                .Any(n => n.ClientId == staff.ClientId && n.NotificationTypeId == (int)notificationType && n.IsDeleted == false);
        }

        public DicNotification GetNotificationType(NotificationTypes notificationType)
        {
            return Context.DicNotification
                .FirstOrDefault(dn => dn.Id == (int)notificationType);
        }

        /// <summary>
        /// When groupTypes is null, it returns every unsubscribable notification; otherwise it
        /// returns only those whose group is in the list. Results are untracked, so they are for
        /// reading only.
        /// </summary>
        public async Task<List<DicNotification>> GetUnsubscribeNotificationsAsync(List<NotificationGroupType> groupTypes = null)
        {
            return await Context.DicNotification.AsNoTracking()
                .Include(n => n.Group)
                .Where(n => n.IsUnsubscribable && (groupTypes == null || (n.GroupId != null && groupTypes.Contains((NotificationGroupType)n.GroupId))))
                .ToListAsync();
        }

        /// <summary>
        /// Pass track as true when the returned rows will be modified and saved.
        /// </summary>
        public async Task<List<UnsubscribedNotification>> GetUnsubscribesAsync(int staffId, bool track = false)
        {
            return await (track == false ? Context.UnsubscribedNotification.AsNoTracking() : Context.UnsubscribedNotification)
                .Where(un => un.StaffId == staffId && !un.IsDeleted)
                .ToListAsync();
        }

        /// <summary>
        /// Includes soft-deleted rows and tracks them, so they can be revived or edited.
        /// </summary>
        public async Task<List<UnsubscribedNotification>> GetUnsubscribesWithDeletedAsync(int staffId)
        {
            return await Context.UnsubscribedNotification
                .Where(un => un.StaffId == staffId)
                .ToListAsync();
        }

        /// <summary>
        /// Only stages the rows in the context, and a later SaveChanges is needed to persist them.
        /// </summary>
        public async Task AddUnsubscribesAsync(UnsubscribedNotification[] unsubscribes)
        {
            await Context.UnsubscribedNotification.AddRangeAsync(unsubscribes);
        }

        public string GetNotificationTemplate(NotificationTypes notificationType)
        {
            // The key is the enum type name and member joined by an underscore, for example
            // "NotificationTypes_NeedToCreateOrder". The method returns null when no template
            // matches.
            var name = $"{notificationType.GetType().Name}_{notificationType}";

            var template = Context.NotificationTemplate
                .FirstOrDefault(nt => nt.Name.Equals(name));

            return template?.Body;
        }

        /// <summary>
        /// Checks run in order and the first failure returns false. A null staff counts as
        /// available. Reminder notifications of type NeedToCreateOrder also need the client's
        /// permission flag. Notifications that cannot be unsubscribed require the first linked
        /// user, if any, to have accepted the user agreement.
        /// </summary>
        public bool IsStaffAvailableForNotification(Staff staff, NotificationTypes notificationType)
        {
            if (staff == null)
            {
                return true;
            }

            if (staff.IsDeleted)
            {
                return false;
            }

            if (IsNotificationUnsubscribed(staff, notificationType))
            {
                return false;
            }

            if (notificationType == NotificationTypes.NeedToCreateOrder && !staff.Client.AllowSendingReminderMessages)
            {
                return false;
            }

            var user = staff.Users.FirstOrDefault();
            var dicNotification = GetNotificationType(notificationType);

            if (dicNotification != null && !dicNotification.IsUnsubscribable && user != null && !user.IsUserAgreementAccepted)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves immediately, which also persists any other pending changes in the shared context.
        /// </summary>
        public void AddEmailNotification(ClientNotificationSend notification)
        {
            Add(notification);
            Context.SaveChanges();
        }
    }
}
