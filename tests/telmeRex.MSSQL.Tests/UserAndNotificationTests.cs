/*
 * Tests user login and lookup, password reset keys, session and refresh tokens, push tokens,
 * in-app, messenger and e-mail notifications, job settings and actualizers, each against a new
 * TestDb per test. The constructor gives the seeded user a password hashed with CryptoMD5, gives
 * the seeded staff member a mixed-case e-mail, adds two roles of which only Staff is default, then
 * saves, so every test starts with a user who can log in. Notification adds and saves a
 * DicNotification whose Id is the enum value. Several tests clear the change tracker before
 * reading back, so assertions see stored rows.
 */
using System.Text;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Repositories;
using telmeRex.Utils;
using Xunit;

namespace telmeRex.MSSQL.Tests;

public class UserAndNotificationTests : IDisposable
{
    private static readonly DateTime Now = new(2026, 3, 2, 9, 0, 0);
    private readonly TestDb _db = new();
    private readonly UserRepository _users;

    public UserAndNotificationTests()
    {
        _users = new UserRepository(_db.Factory);
        // Only the hash is stored, yet GetUser accepts the plain password, so the repository
        // hashes what it is given before comparing.
        _db.User.Password = CryptoMD5.GetHashMD5("secret");
        // Mixed case here lets the e-mail lookup be checked with a different casing.
        _db.Staff.Email = "Ivan@Example.com";
        // IsDefault marks the role GetCurrentRole and the login's default role are expected to
        // return.
        _db.Context.User_Role.Add(new User_Role { User = _db.User, Role = new Role { Id = "Staff" }, IsDefault = true });
        _db.Context.User_Role.Add(new User_Role { User = _db.User, Role = new Role { Id = "Manager" } });
        _db.Context.SaveChanges();
    }

    public void Dispose() => _db.Dispose();

    private DicNotification Notification(NotificationTypes type, bool unsubscribable = true)
    {
        var notification = new DicNotification { Id = (int)type, Name = type.ToString(), IsUnsubscribable = unsubscribable };
        _db.Context.DicNotification.Add(notification);
        _db.Context.SaveChanges();
        return notification;
    }

    [Fact]
    public async Task LogInAndFindUsers()
    {
        // An upper-cased user name still matches, so the name comparison ignores case.
        Assert.Equal(_db.User.Id, _users.GetUser("IVANOV", "secret").Id);
        Assert.Equal("Staff", _users.GetUser("ivanov", "secret").User_Role.Single(r => r.IsDefault).RoleId);
        Assert.Null(_users.GetUser("ivanov", "wrong"));
        Assert.Equal(_db.Client.Id, _users.GetUserByName("ivanov").Staff.Client.Id);
        Assert.Equal(_db.User.Id, (await _users.GetUserByNameAsync("ivanov")).Id);
        Assert.Equal(_db.Staff.Id, _users.GetUserById(_db.User.Id).Staff.Id);
        Assert.Equal(_db.User.Id, _users.GetUserByStaffEmail("ivan@example.COM").Id);
        Assert.True(_users.IsUserActive("ivanov"));
        // Roles are sorted before comparing, since GetRoles promises no order.
        Assert.Equal(new[] { "Manager", "Staff" }, _users.GetRoles(_db.User.Id).Order());
        Assert.Equal("Staff", _users.GetCurrentRole(_db.User.Id));

        // A deleted staff member makes the user inactive. Only deleting the user itself makes
        // login and the three lookups below return null.
        _db.Staff.IsDeleted = true;
        _db.Context.SaveChanges();
        Assert.False(_users.IsUserActive("ivanov"));
        _db.User.IsDeleted = true;
        _db.Context.SaveChanges();
        Assert.Null(_users.GetUser("ivanov", "secret"));
        Assert.Null(_users.GetUserById(_db.User.Id));
        Assert.Null(_users.GetUserByName("ivanov"));
    }

    [Fact]
    public async Task Passwords_ResetKeyKeptOnceMade_ClearedByReset()
    {
        // A second call returns the same key, so a key, once made, is kept until a reset uses it.
        var key = _users.GetResetPasswordKey(_db.User);
        Assert.Equal(key, _users.GetResetPasswordKey(_db.User));
        var user = await _users.GetUserByResetKeyAsync(key);
        Assert.Equal(_db.User.Id, user.Id);

        // Resetting clears the key, so the old key finds no one, and the new password works.
        await _users.UpdatePasswordByResetKeyAsync(user, "new-secret");
        Assert.Null(await _users.GetUserByResetKeyAsync(key));
        Assert.NotNull(_users.GetUser("ivanov", "new-secret"));

        // The plain update replaces the password, so the previous one no longer logs in.
        _users.UpdatePassword(user, "third");
        Assert.NotNull(_users.GetUser("ivanov", "third"));
        Assert.Null(_users.GetUser("ivanov", "new-secret"));
    }

    [Fact]
    public async Task SessionTokens()
    {
        // CreateToken stores exactly one Tokens row and returns the encrypted Guid, not the raw
        // one. TokenGenerator.Encrypt gives the same output for the same input, which makes the
        // comparison possible.
        var encrypted = _users.CreateToken("ivanov", "10.0.0.1", "10.0.0.2");
        var stored = _db.Context.Tokens.Single();
        Assert.NotEqual(stored.UserToken.ToString(), encrypted);
        Assert.Equal(TokenGenerator.Encrypt(stored.UserToken.ToString()), encrypted);
        Assert.Equal("ivanov", _users.GetToken(stored.UserToken).UserName);
        stored.LastIpActive = "10.0.0.3";
        // Clearing the tracker after SaveToken proves the new IP was written, not just held in
        // memory.
        _users.SaveToken(stored);
        _db.Context.ChangeTracker.Clear();
        Assert.Equal("10.0.0.3", _users.GetToken(stored.UserToken).LastIpActive);

        var other = new User { Name = "petrov", NewUserId = Guid.NewGuid() };
        _db.Context.User.Add(other);
        _db.Context.SaveChanges();
        var userId = _db.User.Id;
        // The user gets one expired and three live refresh tokens. The other user gets an expired
        // token that reuses the names a2 and r3, to show each method below acts on one user only.
        _users.AddRefreshToken(userId, "a1", "r1", DateTime.UtcNow.AddDays(-1));
        _users.AddRefreshToken(userId, "a2", "r2", DateTime.UtcNow.AddDays(1));
        _users.AddRefreshToken(userId, "a3", "r3", DateTime.UtcNow.AddDays(1));
        _users.AddRefreshToken(userId, "a4", "r4", DateTime.UtcNow.AddDays(1));
        _users.AddRefreshToken(other.Id, "a2", "r3", DateTime.UtcNow.AddDays(-1));
        _db.Context.SaveChanges();
        string[] Left() => _db.Context.User_RefreshToken.OrderBy(t => t.Id).Select(t => t.RefreshToken).ToArray();

        // Despite the other user's r3, the lookup returns this user's row.
        Assert.Equal("a3", _users.GetRefreshTokenByCurrent(userId, "r3").AccessToken);
        // Only this user's expired r1 goes; the other user's expired token, last in Id order,
        // stays.
        _users.DeleteExpiredRefreshTokens(userId);
        _db.Context.SaveChanges();
        Assert.Equal(new[] { "r2", "r3", "r4", "r3" }, Left());
        // Deleting by access token a2 removes only this user's row.
        _users.DeleteTokenByAccessToken(userId, "a2");
        _db.Context.SaveChanges();
        Assert.Equal(new[] { "r3", "r4", "r3" }, Left());
        // Deleting by refresh token r3 likewise spares the other user's r3.
        _users.DeleteTokenByRefreshToken(userId, "r3");
        _db.Context.SaveChanges();
        Assert.Equal(new[] { "r4", "r3" }, Left());
        // All of this user's tokens go, leaving only the other user's.
        _users.DeleteTokens(userId);
        _db.Context.SaveChanges();
        Assert.Equal(new[] { "r3" }, Left());

        // Replaced JWTs are checked per user, so the same value for the other user is not found.
        _users.AddReplacedOldJwtToken(userId, "old-jwt");
        _db.Context.SaveChanges();
        Assert.True(_users.CheckReplacedOldJwtTokenExists(userId, "old-jwt"));
        Assert.False(_users.CheckReplacedOldJwtTokenExists(other.Id, "old-jwt"));
        var replaced = await _users.AddReplacedOldAccessTokenAsync(userId, "old-access");
        _db.Context.SaveChanges();
        Assert.Equal("old-access", _db.Context.User_ReplacedOldAccessToken.Single(t => t.Id == replaced.Id).AccessToken);
    }

    [Fact]
    public void UserActivityAndPersonalAreaRating()
    {
        // The four flags map, in order, to IsUserAgreementAccepted, HasSeenOnBoarding,
        // HasSeenMobileOnBoarding and IsNewUser; UpdatedBy becomes the user's own Id.
        _users.SaveUserActivity(_db.User, true, true, false, true);
        var before = DateTime.UtcNow;
        // The rating is stamped from the UTC clock during the call, so its time falls between
        // before and after.
        _users.SaveNewPersonalAreaRating(4, _db.User.Id);
        var after = DateTime.UtcNow;
        _db.Context.ChangeTracker.Clear();

        var user = _users.GetUserById(_db.User.Id);
        Assert.Equal((true, true, false, true, (int?)user.Id), (user.IsUserAgreementAccepted, user.HasSeenOnBoarding, user.HasSeenMobileOnBoarding, user.IsNewUser, user.UpdatedBy));
        var rating = _db.Context.UserPersonalArea_Rating.Single();
        Assert.Equal((sbyte)4, rating.Rating);
        Assert.InRange(rating.DateTimeUtc, before, after);
    }

    [Fact]
    public async Task PushTokens_SavedAgainForTheDeviceAreRevived_DeletedAreHidden()
    {
        var repository = new UserPushTokenRepository(_db.Factory);
        var userId = _db.User.Id;
        var before = DateTime.UtcNow;
        // One token per device; both get CreatedUtc and UpdatedUtc from the UTC clock during the
        // save.
        await repository.SaveTokenAsync(userId, "fcm-1", "device-1", "Android");
        await repository.SaveTokenAsync(userId, "fcm-2", "device-2", "iOS");
        var after = DateTime.UtcNow;

        // Deleting by token sets DeletedUtc and keeps the row, and GetTokensAsync hides it.
        await repository.DeleteTokenAsync(userId, "fcm-1");
        Assert.Equal(new[] { "fcm-2" }, (await repository.GetTokensAsync(userId)).Select(t => t.FCMToken));
        Assert.NotNull(_db.Context.UserPushTokens.Single(t => t.DeviceId == "device-1").DeletedUtc);

        // Saving for an already known device reuses that row: DeletedUtc is cleared, and the token
        // and device info are replaced, so the table still has two rows.
        var revived = await repository.SaveTokenAsync(userId, "fcm-3", "device-1", "Android 15");
        Assert.Null(revived.DeletedUtc);
        var tokens = (await repository.GetTokensAsync(userId)).OrderBy(t => t.DeviceId).ToArray();
        Assert.Equal(new[] { ("device-1", "fcm-3", "Android 15"), ("device-2", "fcm-2", "iOS") }, tokens.Select(t => (t.DeviceId, t.FCMToken, t.DeviceInfo)));
        Assert.Equal(2, _db.Context.UserPushTokens.Count());
        // AsNoTracking reads the stored row, so the timestamps checked are the saved ones.
        var stored = _db.Context.UserPushTokens.AsNoTracking().Single(t => t.DeviceId == "device-2");
        Assert.InRange(stored.CreatedUtc, before, after);
        Assert.InRange(stored.UpdatedUtc, before, after);
    }

    [Fact]
    public void InAppNotifications_DetailsMadeOnceAndCounted()
    {
        var repository = new NotificationRepository(_db.Factory);
        // Only the first delivery type is linked to the notification; the second exists so the
        // lookup can be seen to filter.
        var email = new DicNotificationDeliveryType();
        var push = new DicNotificationDeliveryType();
        var notification = new Notification
        {
            CreatedByNavigation = _db.User, DicNotificationContentType = new DicNotificationContentType(), StatusNavigation = new DicNotificationStatus()
        };
        _db.Context.Notification_NotificationDeliveryType.Add(new Notification_NotificationDeliveryType { Notification = notification, DicNotificationDeliveryType = email });
        _db.Context.DicNotificationDeliveryType.Add(push);
        _db.Context.SaveChanges();

        Assert.Equal(email.Id, repository.GetDeliveryTypesByNotificationId(notification.Id).Single().Id);
        // The first call makes a detail with zero counts and CreatedUtc set to the given time.
        var detail = repository.GetNotificationDetail(notification.Id, _db.User.Id, Now);
        Assert.Equal((0, 0, Now), (detail.SentCount, detail.ReadCount, detail.CreatedUtc));
        _db.Context.SaveChanges();

        // Two shows give SentCount 2, with SentUtc at the later time. Neither call is followed by
        // a save here, yet the values are read back after the tracker is cleared, so these methods
        // save themselves.
        repository.SetNotificationWasShown(notification.Id, _db.User.Id, Now.AddMinutes(1));
        repository.SetNotificationWasShown(notification.Id, _db.User.Id, Now.AddMinutes(2));
        // A later call returns the same instance rather than making another detail.
        Assert.Same(detail, repository.GetNotificationDetail(notification.Id, _db.User.Id, Now.AddMinutes(3)));
        // Passing true sets IsNotSendAgain, and the read sets ReadCount to 1 with ReadUtc at
        // minute 3.
        repository.SetNotificationWasRead(notification.Id, _db.User.Id, true, Now.AddMinutes(3));
        _db.Context.ChangeTracker.Clear();

        var saved = _db.Context.NotificationDetail.Single();
        Assert.Equal((Now, 2, Now.AddMinutes(2), 1, Now.AddMinutes(3), true),
            (saved.CreatedUtc, saved.SentCount, saved.SentUtc.Value, saved.ReadCount, saved.ReadUtc.Value, saved.IsNotSendAgain));
    }

    [Fact]
    public void MessengerChannels()
    {
        var repository = new NotificationRepository(_db.Factory);
        // The type is a plain cast of 2, matching TypeId 2 on the point's setting below.
        var type = (MessengerNotificationType)2;
        Assert.Null(repository.GetMessengerSettings(type));

        // Creating settings stores them and returns the entity.
        var created = repository.CreateMessengerSettings(-100123, "https://t.me/+invite", type);
        _db.Context.MessengerNotificationSetting.Add(new MessengerNotificationSetting { CateringPoint = _db.CateringPoint, Messenger = "Telegram", TypeId = 2 });
        _db.Context.SaveChanges();

        Assert.Equal(created.Id, repository.GetMessengerSettings(type).Id);
        Assert.Equal("Telegram", created.Messenger);
        // A lookup by type ignores the point's own setting of the same type, and a lookup by
        // catering point Id returns that setting instead.
        Assert.NotEqual(created.Id, repository.GetMessengerSettings(_db.CateringPoint.Id).Id);
        Assert.Null(repository.GetMessengerSettings((MessengerNotificationType)3));

        // The message is saved with its file, stored as a FileStore row joined through
        // MessengerNotificationSend_Attachment.
        repository.SaveMessengerNotification("Новый заказ", new[] { new FileStore { Name = "order.pdf", Bytes = new byte[] { 1 } } }, created);
        var send = _db.Context.MessengerNotificationSend.Include(s => s.MessengerNotificationSend_Attachment).ThenInclude(a => a.Attachment).Single();
        Assert.Equal(("Новый заказ", created.Id, "order.pdf"), (send.Message, send.MessengerSettingId, send.MessengerNotificationSend_Attachment.Single().Attachment.Name));
    }

    [Fact]
    public async Task Subscriptions_AndAvailabilityForNotification()
    {
        var repository = new NotificationRepository(_db.Factory);
        var reminder = Notification(NotificationTypes.NeedToCreateOrder);
        var report = Notification(NotificationTypes.NotConfirmedOrdersReportJob);
        var mandatory = Notification(NotificationTypes.OrderDeletedByAdmin, unsubscribable: false);
        // Only the reminder belongs to the Order group, which the filtered query below relies on.
        reminder.Group = new DicNotificationGroup { Id = NotificationGroupType.Order, Name = "Заказы" };
        _db.Context.NotificationTemplate.Add(new NotificationTemplate { Name = "NotificationTypes_NeedToCreateOrder", Body = "Закажите обед" });
        _db.Context.SaveChanges();
        var staff = _db.Staff;
        // This flag, like IsUserAgreementAccepted below, changes without a save before the checks
        // that depend on it.
        _db.Client.AllowSendingReminderMessages = true;

        Assert.Equal(reminder.Id, repository.GetNotificationType(NotificationTypes.NeedToCreateOrder).Id);
        Assert.Equal("Закажите обед", repository.GetNotificationTemplate(NotificationTypes.NeedToCreateOrder));
        // With no NotificationTypes_ template for the type, null is returned.
        Assert.Null(repository.GetNotificationTemplate(NotificationTypes.OrderDeletedByAdmin));
        // Only the two unsubscribable types are listed.
        Assert.Equal(2, (await repository.GetUnsubscribeNotificationsAsync()).Count);
        Assert.Equal(reminder.Id, (await repository.GetUnsubscribeNotificationsAsync(new List<NotificationGroupType> { NotificationGroupType.Order })).Single().Id);

        // A null staff member counts as available.
        Assert.True(repository.IsStaffAvailableForNotification(null, NotificationTypes.NeedToCreateOrder));
        Assert.True(repository.IsStaffAvailableForNotification(staff, NotificationTypes.NeedToCreateOrder));
        // The type that cannot be unsubscribed is refused until the user accepts the agreement.
        Assert.False(repository.IsStaffAvailableForNotification(staff, NotificationTypes.OrderDeletedByAdmin));
        _db.User.IsUserAgreementAccepted = true;
        Assert.True(repository.IsStaffAvailableForNotification(staff, NotificationTypes.OrderDeletedByAdmin));
        _db.Client.AllowSendingReminderMessages = false;
        // Turning reminder messages off for the client refuses the reminder.
        Assert.False(repository.IsStaffAvailableForNotification(staff, NotificationTypes.NeedToCreateOrder));

        // The reminder unsubscribe is marked IsDeleted, so it is ignored: only the report counts
        // as unsubscribed, and only the list with deleted rows holds both.
        await repository.AddUnsubscribesAsync(new[] { new UnsubscribedNotification { Staff = staff, NotificationType = report } });
        _db.Context.UnsubscribedNotification.Add(new UnsubscribedNotification { Staff = staff, NotificationType = reminder, IsDeleted = true });
        _db.Context.SaveChanges();
        Assert.False(repository.IsStaffAvailableForNotification(staff, NotificationTypes.NotConfirmedOrdersReportJob));
        Assert.Equal(report.Id, (await repository.GetUnsubscribesAsync(staff.Id)).Single().NotificationTypeId);
        Assert.Equal(2, (await repository.GetUnsubscribesWithDeletedAsync(staff.Id)).Count);

        // A client-level unsubscribe refuses even the mandatory type for the accepted user.
        _db.Context.UnsubscribedNotificationClient.Add(new UnsubscribedNotificationClient { Client = _db.Client, NotificationType = mandatory });
        _db.Context.SaveChanges();
        Assert.False(repository.IsStaffAvailableForNotification(staff, NotificationTypes.OrderDeletedByAdmin));
        // A deleted staff member is refused any type, even Common, which has no DicNotification
        // row here.
        staff.IsDeleted = true;
        Assert.False(repository.IsStaffAvailableForNotification(staff, NotificationTypes.Common));

        // The row is queried from the database without a save in between, so AddEmailNotification
        // saves it.
        repository.AddEmailNotification(new ClientNotificationSend { NotificationId = reminder.Id, Receiver = "ivan@example.com", Text = "Закажите обед" });
        Assert.Equal("ivan@example.com", _db.Context.ClientNotificationSend.Single().Receiver);
    }

    [Fact]
    public async Task EmailNotifications_PlaceholdersAttachmentsAndRefusals()
    {
        var repository = new EmailNotificationRepository(_db.Factory);
        var reminder = Notification(NotificationTypes.NeedToCreateOrder);
        var mandatory = Notification(NotificationTypes.OrderDeletedByAdmin, unsubscribable: false);
        _db.Context.NotificationTemplate.Add(new NotificationTemplate { Name = "NotificationTypes_NeedToCreateOrder", Body = "body" });
        _db.Context.SaveChanges();
        // The staff member is loaded with Users and UnsubscribedNotifications, which the checks
        // below read.
        var staff = _db.Context.Staff.Include(s => s.Users).Include(s => s.UnsubscribedNotifications).Single(s => s.Id == _db.Staff.Id);

        Assert.Equal(reminder.Id, repository.GetNotificationTemplate(reminder.Id).Id);
        Assert.Equal(mandatory.Id, (await repository.GetNotificationTemplateAsync(mandatory.Id)).Id);
        Assert.Equal("body", repository.GetMessageBody(reminder.Id));
        Assert.Equal("body", repository.GetMessageBody("NotificationTypes_NeedToCreateOrder"));

        // @Domain becomes the domain passed in, @LogoLink the domain plus /Images/img/logo.png,
        // and @Name and @SupportMail fixed values. The staff and client ids are stored on the row.
        var sent = repository.AddNotification(reminder.Id, "ivan@example.com", "@Name: @LogoLink @Domain @SupportMail", "Тема", "https://d", staff, client: _db.Client);
        Assert.Equal("ОбедПлюс: https://d/Images/img/logo.png https://d help@mealservice.example", sent.Text);
        Assert.Equal((staff.Id, _db.Client.Id), (sent.StaffId.Value, sent.ClientId.Value));
        // An empty receiver gives null, and no row is added.
        Assert.Null(repository.AddNotification(reminder.Id, "", "text", "Тема", "https://d"));
        // Both forms give null for the type that cannot be unsubscribed with this staff member.
        Assert.Null(repository.AddNotification(mandatory.Id, "ivan@example.com", "text", "Тема", "https://d", staff));
        Assert.Null(await repository.AddNotificationAsync(mandatory.Id, "ivan@example.com", "text", "Тема", "https://d", staff));
        repository.SaveChanges();

        // The unsubscribe is only added to the loaded collection, not saved, and it already makes
        // both forms refuse the reminder.
        staff.UnsubscribedNotifications.Add(new UnsubscribedNotification { NotificationTypeId = reminder.Id });
        Assert.Null(repository.AddNotification(reminder.Id, "ivan@example.com", "text", "Тема", "https://d", staff));
        Assert.Null(await repository.AddNotificationAsync(reminder.Id, "ivan@example.com", "text", "Тема", "https://d", staff));
        Assert.Null(await repository.AddNotificationAsync(reminder.Id, null, "text", "Тема", "https://d"));

        // The file name " акт: <март>.pdf " is trimmed and loses ':', '<' and '>', becoming "акт
        // март.pdf". Rows are only written by the repository's SaveChangesAsync.
        var withFiles = await repository.AddNotificationAsync(reminder.Id, "ivan@example.com", "@Domain", "Тема", "https://d",
            attachments: new List<ActionFile> { new() { Name = " акт: <март>.pdf ", Bytes = Encoding.UTF8.GetBytes("pdf") } });
        await repository.SaveChangesAsync();
        Assert.Equal("https://d", withFiles.Text);
        Assert.Equal("акт март.pdf", _db.Context.FileStore.Single().Name);
    }

    [Fact]
    public async Task CreateCommonNotificationAsync_FillsTheCommonTemplate()
    {
        var repository = new EmailNotificationRepository(_db.Factory);
        Notification(NotificationTypes.CommonTemplate);
        // CreateCommonNotificationAsync fills @Header, @Message and @LogoLink in this template.
        _db.Context.NotificationTemplate.Add(new NotificationTemplate { Name = "NotificationTypes_CommonTemplate", Body = "<h1>@Header</h1><p>@Message</p><img src=\"@LogoLink\">" });
        _db.Context.SaveChanges();

        // The row is read with no save in between, so this call saves it, using NotificationId
        // CommonTemplate and the subject given.
        await repository.CreateCommonNotificationAsync("ivan@example.com", "Баланс пополнен", "Пополнение", "https://d", header: "Здравствуйте");

        var sent = _db.Context.ClientNotificationSend.AsNoTracking().Single();
        Assert.Equal("<h1>Здравствуйте</h1><p>Баланс пополнен</p><img src=\"https://d/Images/img/logo.png\">", sent.Text);
        Assert.Equal(((int)NotificationTypes.CommonTemplate, "Пополнение"), (sent.NotificationId, sent.SubjectText));
    }

    [Theory]
    [InlineData(Utility.JobPeriodType.None, "2026-03-02 09:00")]
    [InlineData(Utility.JobPeriodType.Minute, "2026-03-02 08:30")]
    [InlineData(Utility.JobPeriodType.Hour, "2026-03-01 03:00")]
    [InlineData(Utility.JobPeriodType.Day, "2026-01-31 09:00")]
    [InlineData(Utility.JobPeriodType.Week, "2025-08-04 09:00")]
    [InlineData(Utility.JobPeriodType.Month, "2023-09-02 09:00")]
    public async Task GetLastProcessDateTimeUtcAsync_ForEachPeriodType(Utility.JobPeriodType periodType, string expectedLocal)
    {
        var repository = new JobSettingsRepository(_db.Factory);
        var type = (int)NotificationTypes.NotConfirmedOrdersReportJob;
        // Three rows for one type: a processed row, a later row, and this unprocessed row due at
        // Now, whose result is expected. The answer is this row's NextProcessDateTime minus 30
        // periods. For example, 30 hours back from 2 March 09:00 is 1 March 03:00, 30 weeks is 210
        // days back to 4 August 2025, and with None the time itself is returned.
        _db.Context.JobSettings.Add(new JobSettings { Type = type, NextProcessDateTime = Now, Period = 30, PeriodType = (short)periodType });
        _db.Context.JobSettings.Add(new JobSettings { Type = type, NextProcessDateTime = Now.AddDays(-400), IsProcessed = true });
        _db.Context.JobSettings.Add(new JobSettings { Type = type, NextProcessDateTime = Now.AddDays(1), Period = 1, PeriodType = (short)Utility.JobPeriodType.Day });
        _db.Context.SaveChanges();

        // The expected value is parsed as local time and converted to UTC, so the stored
        // NextProcessDateTime is treated as local time. A type with no settings gives null.
        Assert.Equal(DateTime.Parse(expectedLocal).ToUniversalTime(), await repository.GetLastProcessDateTimeUtcAsync(NotificationTypes.NotConfirmedOrdersReportJob));
        Assert.Null(await repository.GetLastProcessDateTimeUtcAsync(NotificationTypes.OrderDeletedByAdmin));
    }

    [Fact]
    public async Task Actualizers_ReadAndUpdateOnlyTheDatesGiven()
    {
        var repository = new ActualizersRepository(_db.Factory);
        _db.Context.Actualizer.AddRange(new Actualizer { Name = "staff", LastUpdateDateTimeUtc = Now }, new Actualizer { Name = "orders", LastUpdateDateTimeUtc = Now });
        _db.Context.SaveChanges();

        // A null argument leaves that date as it was, while the call also stamps
        // LastStartDateTimeUtc.
        await repository.UpdateDateTimeUtcAsync("staff", null, Now.AddHours(1));
        var staff = await repository.ReadAsync("staff");
        Assert.Equal((Now, Now.AddHours(1)), (staff.LastUpdateDateTimeUtc, staff.NextStartDateTimeUtc.Value));
        Assert.True(staff.LastStartDateTimeUtc > Now);

        // The instance read earlier already shows the change, so the update acts on the same
        // tracked entity.
        await repository.UpdateDateTimeUtcAsync("staff", Now.AddMinutes(5), null);
        Assert.Equal((Now.AddMinutes(5), Now.AddHours(1)), (staff.LastUpdateDateTimeUtc, staff.NextStartDateTimeUtc.Value));
        Assert.Equal(2, (await repository.SelectAllActualizersAsync()).Length);
        // Reading a name with no row throws instead of returning null.
        await Assert.ThrowsAsync<InvalidOperationException>(() => repository.ReadAsync("missing"));
    }
}
