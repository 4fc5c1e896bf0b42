/*
 * A link row with its own Id that ties a job to a client menu through JobId and MenuClientId.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class Job_MenuClient
    {
        public int Id { get; set; }
        public int JobId { get; set; }
        public int MenuClientId { get; set; }
        public virtual JobSettings Job { get; set; }
        public virtual MenuClient MenuClient { get; set; }
    }
}
