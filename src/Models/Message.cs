/*
 * A message with text, a UTC time, an author, a role id and an optional parent, which together
 * form a tree: Parent points up and InverseParent holds the replies. It carries a deletion flag
 * and required update fields. It attaches to catering points and orders through comment join rows,
 * and to files through Message_Attachment.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class Message
    {
        public Message()
        {
            this.CateringPoint_Comment = new HashSet<CateringPoint_Comment>();
            InverseParent = new HashSet<Message>();
            this.Message_Attachment = new HashSet<Message_Attachment>();
            this.OrderStaff_Comment = new HashSet<OrderStaff_Comment>();
        }

        /// <summary>
        /// Id is a long, so ParentId and Message_Attachment.MessageId are longs too.
        /// </summary>
        public long Id { get; set; }
        public string Text { get; set; }
        public DateTime DateTimeUtc { get; set; }
        public int CreatedBy { get; set; }
        public string RoleId { get; set; }
        public long? ParentId { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// The update pair is non-nullable, so if left unset they hold 0 and DateTime.MinValue
        /// rather than null.
        /// </summary>
        public int UpdatedBy { get; set; }
        public DateTime UpdatedDateUtc { get; set; }

        public virtual User CreatedByNavigation { get; set; }
        public virtual Message Parent { get; set; }
        public virtual Role Role { get; set; }
        public virtual User UpdatedByNavigation { get; set; }
        public virtual ICollection<CateringPoint_Comment> CateringPoint_Comment { get; set; }
        public virtual ICollection<Message> InverseParent { get; set; }
        public virtual ICollection<Message_Attachment> Message_Attachment { get; set; }
        public virtual ICollection<OrderStaff_Comment> OrderStaff_Comment { get; set; }
    }
}
