/*
 * A join row that links a message (long id) to a FileStore attachment (int id).
 */
namespace telmeRex.MSSQL.Models
{
    public partial class Message_Attachment
    {
        public long MessageId { get; set; }
        public int AttachmentId { get; set; }

        public virtual FileStore Attachment { get; set; }
        public virtual Message Message { get; set; }
    }
}
