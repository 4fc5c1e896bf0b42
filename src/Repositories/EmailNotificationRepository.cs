/*
 * Builds outgoing email records from stored templates and queues them in the context with
 * SentDateUtc left empty. Bodies come from NotificationTemplate rows looked up by the enum name of
 * a notification type. AddNotification and AddNotificationAsync fill in the placeholders and track
 * a ClientNotificationSend. Neither add method saves, so callers must call SaveChanges or
 * SaveChangesAsync, as CreateCommonNotificationAsync does after wrapping a message in the common
 * template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.Utils;

namespace telmeRex.MSSQL.Repositories;

public partial class EmailNotificationRepository : GenericRepository
{
    public EmailNotificationRepository(DbFactory dbFactory) : base(dbFactory)
    {
    }

    public DicNotification? GetNotificationTemplate(int notificationType)
    {
        return Context.DicNotification.FirstOrDefault(dn => dn.Id == notificationType);
    }

    public Task<DicNotification> GetNotificationTemplateAsync(
        int notificationType)
    {
        return Context.DicNotification.FirstOrDefaultAsync(dn => dn.Id == notificationType);
    }

    public string? GetMessageBody(int notificationTypeId)
    {
        var type = (NotificationTypes)notificationTypeId;
        // The name is the enum type name plus the member name, e.g.
        // NotificationTypes_CommonTemplate; an id with no named member yields its digits instead.
        var name = $"{type.GetType().Name}_{type}";
        return GetMessageBody(name);
    }

    public string? GetMessageBody(string name)
    {
        return Context.NotificationTemplate.FirstOrDefault(nt => nt.Name.Equals(name))?.Body;
    }

    /// <summary>
    /// Returns null and adds nothing when the staff checks reject the type or receiverEmail is null
    /// or empty.
    /// </summary>
    public ClientNotificationSend? AddNotification(
        int notifyTypeId,
        string receiverEmail,
        string text,
        string subj,
        string domain,
        Staff? staff = null,
        AlfaOrders? alfaOrder = null,
        Client? client = null,
        OrderStaff? orderStaff = null,
        PaymentOrder? paymentOrder = null,
        SupportMessage? supportMessage = null,
        CateringPoint? cateringPoint = null,
        User? user = null,
        string sender = "noreply@mealservice.example")
    {
        if (staff != null)
        {
            // An active unsubscribe row for this type drops the notification for this staff
            // member.
            if (staff.UnsubscribedNotifications.Any(un => un is {IsDeleted: false, NotificationTypeId: var type} && type == notifyTypeId))
                return null;
            var staffUser = staff.Users.FirstOrDefault();
            var notificationType = Context.DicNotification.FirstOrDefault(dn => dn.Id == notifyTypeId);
            // Types that cannot be unsubscribed are also dropped when the staff's first user
            // exists and has not accepted the user agreement; with no user the check passes.
            if (notificationType != null && !notificationType.IsUnsubscribable && staffUser is {IsUserAgreementAccepted:false})
            {
                return null;
            }
        }

        if (!string.IsNullOrEmpty(receiverEmail))
        {
            var clientNotificationSend = new ClientNotificationSend();

            // Placeholders are replaced in this order over the whole text, so a value inserted
            // earlier that contains a later placeholder is replaced too.
            text = text
                .Replace("@LogoLink", $"{domain}/Images/img/logo.png")
                .Replace("@Domain", domain)
                .Replace("@SupportMail", "help@mealservice.example")
                .Replace("@Name", "ОбедПлюс");
            
            sender = "noreply@mealservice.example";

            clientNotificationSend.StaffId = staff?.Id;
            clientNotificationSend.Sender = sender;
            clientNotificationSend.Receiver = receiverEmail;
            clientNotificationSend.NotificationId = notifyTypeId;
            clientNotificationSend.Text = text;
            clientNotificationSend.SubjectText = subj;
            clientNotificationSend.InitDateUtc = DateTime.UtcNow;
            clientNotificationSend.SentDateUtc = null;
            clientNotificationSend.AlfaOrderId = alfaOrder?.Id;
            clientNotificationSend.ClientId = client?.Id;
            clientNotificationSend.OrderStaffId = orderStaff?.Id;
            clientNotificationSend.PaymentOrderId = paymentOrder?.Id;
            clientNotificationSend.SupportMessageId = supportMessage?.Id;
            clientNotificationSend.CateringPointId = cateringPoint?.Id;

            // The record is only tracked; nothing is written until the caller saves.
            Context.ClientNotificationSend.Add(clientNotificationSend);
            
            return clientNotificationSend;
        }
        else
        {
            return null;
        }
    }

    public async Task<ClientNotificationSend?> AddNotificationAsync(
        int notifyTypeId,
        string receiverEmail,
        string text,
        string subj,
        string domain,
        Staff? staff = null,
        AlfaOrders? alfaOrder = null,
        Client? client = null,
        OrderStaff? orderStaff = null,
        PaymentOrder? paymentOrder = null,
        SupportMessage? supportMessage = null,
        CateringPoint? cateringPoint = null,
        User? user = null,
        string sender = "noreply@mealservice.example",
        List<ActionFile>? attachments = null)
    {
        // Applies the same unsubscribe and agreement checks as AddNotification, with the type
        // lookup awaited.
        if (staff != null)
        {
            if (staff.UnsubscribedNotifications.Any(un => un is {IsDeleted: false, NotificationTypeId: var type} && type == notifyTypeId))
                return null;
            var staffUser = staff.Users.FirstOrDefault();
            var notificationType = await Context.DicNotification.FirstOrDefaultAsync(dn => dn.Id == notifyTypeId);
            if (notificationType != null && !notificationType.IsUnsubscribable && staffUser is {IsUserAgreementAccepted:false})
            {
                return null;
            }
        }

        // A null or empty receiver yields null before any placeholder work.
        if (string.IsNullOrEmpty(receiverEmail))
            return null;
        
        {
            text = text
                .Replace("@LogoLink", $"{domain}/Images/img/logo.png")
                .Replace("@Domain", domain)
                .Replace("@SupportMail", "help@mealservice.example")
                .Replace("@Name", "ОбедПлюс");

            var clientNotificationSend = new ClientNotificationSend
            {
                StaffId = staff?.Id,
                Sender = sender,
                Receiver = receiverEmail,
                NotificationId = notifyTypeId,
                Text = text,
                SubjectText = subj,
                InitDateUtc = DateTime.UtcNow,
                SentDateUtc = null,
                AlfaOrderId = alfaOrder?.Id,
                ClientId = client?.Id,
                OrderStaffId = orderStaff?.Id,
                PaymentOrderId = paymentOrder?.Id,
                SupportMessageId = supportMessage?.Id,
                CateringPointId = cateringPoint?.Id
            };

            if (attachments != null)
            {
                // Each attachment name is trimmed and stripped of the characters matched by
                // CleanFileName, e.g. "a<b>.pdf" becomes "ab.pdf".
                foreach (var fileStore in attachments.Select(attachment => new FileStore
                         {
                             Name = CleanFileName().Replace(attachment.Name.Trim(), ""), Bytes = attachment.Bytes
                         }))
                {
                    clientNotificationSend.Attachments.Add(fileStore);
                    // Files are attached to the notification and also tracked on their own, so
                    // both are inserted by the next save.
                    Add(fileStore);
                }
            }

            Context.ClientNotificationSend.Add(clientNotificationSend);

            return clientNotificationSend;
        }
    }

    public async Task CreateCommonNotificationAsync(string receiver,
        string body,
        string subject,
        string domain,
        Staff? staff = null,
        AlfaOrders? alfaOrder = null,
        Client? client = null,
        OrderStaff? orderStaff = null,
        CateringPoint? cateringPoint = null,
        User? user = null,
        string sender = "noreply@mealservice.example",
        string header = "",
        List<ActionFile>? attachments = null)
    {
        var commonTemplate = await GetNotificationTemplateAsync((int) NotificationTypes.CommonTemplate);
        // Throws if the template row or its body is missing; @Header and @Message are filled
        // before AddNotificationAsync replaces the shared placeholders, so those placeholders are
        // also replaced inside the body and header.
        var messageBody = GetMessageBody(commonTemplate.Id)!
            .Replace("@Header", header)
            .Replace("@Message", body);
        // The returned record is discarded; when the receiver is empty nothing is queued, yet the
        // save below still runs and writes any other pending changes.
        await AddNotificationAsync((int) NotificationTypes.CommonTemplate,
            receiver,
            messageBody,
            subject,
            domain,
            staff,
            alfaOrder,
            client,
            orderStaff,
            null,
            null,
            cateringPoint,
            user,
            sender,
            attachments);
        await SaveChangesAsync();
    }

    /// <summary>
    /// Exposes the context save, since AddNotification leaves its records unsaved.
    /// </summary>
    public void SaveChanges()
    {
        Context.SaveChanges();
    }

    public Task SaveChangesAsync()
    {
        return Context.SaveChangesAsync();
    }

    /// <summary>
    /// Matches runs of the listed punctuation characters; each run is removed from attachment
    /// names.
    /// </summary>
    [GeneratedRegex("[<>:\"/\\\\|?*+,;=\\[\\]']+", RegexOptions.Compiled)]
    private static partial Regex CleanFileName();
}
