/*
 * Model of an image file name attached to one support message through SupportMessageId.
 */
#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class SupportMessageImage
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public int SupportMessageId { get; set; }

        public virtual SupportMessage SupportMessage { get; set; }
    }
}
