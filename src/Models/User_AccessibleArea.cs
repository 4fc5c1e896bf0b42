/*
 * Link row tying one user to one accessible area by their ids, with navigation properties to both
 * records.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace telmeRex.MSSQL.Models
{
    public class User_AccessibleArea
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int AccessibleAreaId { get; set; }

        public virtual AccessibleArea AccessibleArea { get; set; }
        public virtual User User { get; set; }
    }
}
