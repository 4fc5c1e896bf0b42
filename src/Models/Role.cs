/*
 * Holds a role with a string Id, not an int, and a description. The constructor fills the FAQ
 * item, message and user-role link collections with empty HashSets.
 */
using System.Collections.Generic;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class Role {
    public Role() {
        FAQItemRoles = new HashSet<FAQItemRole>();
        Messages = new HashSet<Message>();
        User_Role = new HashSet<User_Role>();
    }
    public string  Id  { get; set; } 
    public string  Description  { get; set; } 
    public virtual ICollection<FAQItemRole>  FAQItemRoles { get; set; }
    public virtual ICollection<Message>  Messages { get; set; }
    public virtual ICollection<User_Role>  User_Role { get; set; }
}
