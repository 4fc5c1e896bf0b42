/*
 * Model of a stored text message with receiver, sender, text, and creation and send times, plus
 * optional links to an order staff row, a payment order or a staff member.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class Sms
    {
        public int Id { get; set; }
        public string Receiver { get; set; }
        public string Sender { get; set; }
        public string Text { get; set; }
        public DateTime DateCreatedUtc { get; set; }
        public string DdId { get; set; }
        public string StatusMessageId { get; set; }
        /// <summary>
        /// Nullable, unlike DateCreatedUtc, so a row can exist without a send time.
        /// </summary>
        public DateTime? SendDateUtc { get; set; }
        /// <summary>
        /// All three foreign keys are nullable, so a message can be stored with any of them
        /// missing.
        /// </summary>
        public int? OrderStaffId { get; set; }
        public int? PaymentOrderId { get; set; }
        public byte Type { get; set; }
        public int? StaffId { get; set; }

        public virtual OrderStaff OrderStaff { get; set; }
        public virtual PaymentOrder PaymentOrder { get; set; }
        public virtual Staff Staff { get; set; }
    }
}
