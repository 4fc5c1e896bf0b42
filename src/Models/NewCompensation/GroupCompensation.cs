/*
 * Link row assigning one compensation to one group, carrying its own Id and an IsDeleted flag.
 */
namespace telmeRex.MSSQL.Models.NewCompensation
{
    public partial class GroupCompensation
    {
        public int Id { get; set; }
        public int GroupId { get; set; }
        public int CompensationId { get; set; }
        public bool IsDeleted { get; set; }

        public virtual CompensationNew Compensation { get; set; }
        public virtual Group Group { get; set; }
    }
}
