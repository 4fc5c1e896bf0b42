/*
 * A link row with its own Id that ties an FAQ item to a role; the role id here is a string, not an
 * int.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class FAQItemRole
    {
        public int Id { get; set; }
        public int ItemId { get; set; }
        public string RoleId { get; set; }

        public virtual FAQItem Item { get; set; }
        public virtual Role Role { get; set; }
    }
}
