/*
 * Pairs a user with a string role id and carries an IsDefault flag.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class User_Role
    {
        public int UserId { get; set; }
        public string RoleId { get; set; }
        public bool IsDefault { get; set; }

        public virtual Role Role { get; set; }
        public virtual User User { get; set; }
    }
}
