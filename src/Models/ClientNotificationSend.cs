/*
 * Records one notification message from a Sender to a Receiver, with its text, optional subject
 * and attachments, and optional links to the client, staff member, order, staff order, catering
 * point, payment order or support message it concerns. InitDateUtc and SendingDateUtc are required
 * timestamps, while SentDateUtc may stay null. Only Notification is a required reference; all
 * other links may be null.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models;

public partial class ClientNotificationSend
{
    public int Id { get; set; }

    public int? ClientId { get; set; }

    public string Receiver { get; set; } = null!;

    public int NotificationId { get; set; }

    public DateTime InitDateUtc { get; set; }

    public DateTime? SentDateUtc { get; set; }

    public string Text { get; set; } = null!;

    /// <summary>
    /// TimeFromUtc and TimeToUtc are optional times of day held as TimeSpan values; either one may
    /// be null.
    /// </summary>
    public TimeSpan? TimeFromUtc { get; set; }

    public TimeSpan? TimeToUtc { get; set; }

    public long? SmsId { get; set; }

    public string? SubjectText { get; set; }

    public int? StaffId { get; set; }

    public int? AlfaOrderId { get; set; }

    public int? CateringPointId { get; set; }

    public int? OrderStaffId { get; set; }

    public int? PaymentOrderId { get; set; }

    public int? SupportMessageId { get; set; }

    public string Sender { get; set; } = null!;

    public virtual AlfaOrders? AlfaOrder { get; set; }

    public virtual CateringPoint? CateringPoint { get; set; }

    public virtual Client? Client { get; set; }

    public virtual DicNotification Notification { get; set; } = null!;

    public virtual OrderStaff? OrderStaff { get; set; }

    public virtual PaymentOrder? PaymentOrder { get; set; }

    public virtual Staff? Staff { get; set; }

    public virtual SupportMessage? SupportMessage { get; set; }

    public DateTime SendingDateUtc { get; set; }

    public virtual ICollection<FileStore> Attachments { get; set; } = new HashSet<FileStore>();
}
