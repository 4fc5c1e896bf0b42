/*
 * A notification row returned for a user, holding status, name, description, content type id,
 * content, creator, creation time and MaxSendNumber. No key is declared.
 */
using System;
namespace telmeRex.MSSQL.Models
{
    public partial class GetNotificationsForUserResult
    {
        public int Id { get; set; }
        public int Status { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int DicNotificationContentTypeId { get; set; }
        public string Content { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedUtc { get; set; }
        public int MaxSendNumber { get; set; }
    }
}
