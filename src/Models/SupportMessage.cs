/*
 * Model of a support message with a title and text in an FAQCategory. It records who created it
 * and, through nullable fields, who last updated it and when, and it links to notification sends
 * and attached images.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class SupportMessage
    {
        /// <summary>
        /// Both collections start empty, so images and sends can be added to a new message without
        /// null checks.
        /// </summary>
        public SupportMessage()
        {
            ClientNotificationSends = new HashSet<ClientNotificationSend>();
            SupportMessageImages = new HashSet<SupportMessageImage>();
        }

        public int Id { get; set; }
        public int CategoryId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDateUtc { get; set; }
        public int? UpdatedBy { get; set; }
        public DateTime? UpdatedDateUtc { get; set; }

        public virtual FAQCategory Category { get; set; }
        public virtual User CreatedByNavigation { get; set; }
        public virtual User UpdatedByNavigation { get; set; }
        public virtual ICollection<ClientNotificationSend> ClientNotificationSends { get; set; }
        public virtual ICollection<SupportMessageImage> SupportMessageImages { get; set; }
    }
}
