/*
 * Records one rating given by a user at a UTC time. Rating is an sbyte, so it ranges from -128 to
 * 127, and no tighter bound is checked here.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class UserPersonalArea_Rating
    {
        public UserPersonalArea_Rating()
        {
        }

        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime DateTimeUtc { get; set; }
        public sbyte Rating { get; set; }

        public virtual User User { get; set; }
    }
}
