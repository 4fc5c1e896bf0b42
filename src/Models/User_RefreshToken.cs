/*
 * Three token records, each tied to a user through UserId and a User navigation. The refresh
 * record pairs an access token with a refresh token and stores its expiry and creation times in
 * UTC. The other two types each hold only an access token and its UTC creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace telmeRex.MSSQL.Models
{
    public class User_RefreshToken
    {
        public int Id { get; set; }
        /// <summary>
        /// Required makes data-annotation validation reject null and, by default, empty strings.
        /// </summary>
        [Required]
        public string AccessToken { get; set; }
        [Required]
        public string RefreshToken { get; set; }
        [Required]
        public int UserId { get; set; }
        [Required]
        public DateTime RefreshTokenExpiryDateTimeUtc { get; set; }
        [Required]
        public DateTime CreatedDateTimeUtc { get; set; }

        public virtual User User { get; set; }
    }

    public class User_ReplacedOldAccessToken
    {
        public int Id { get; set; }
        [Required]
        public string AccessToken { get; set; }
        [Required]
        public int UserId { get; set; }
        [Required]
        public DateTime CreatedDateTimeUtc { get; set; }

        public virtual User User { get; set; }
    }

    public class User_ReplacedOldJwtToken
    {
        public int Id { get; set; }
        [Required]
        public string AccessToken { get; set; }
        [Required]
        public int UserId { get; set; }
        [Required]
        public DateTime CreatedDateTimeUtc { get; set; }

        public virtual User User { get; set; }
    }
}
