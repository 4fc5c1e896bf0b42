/*
 * Stores one money compensation entry for a client. It holds the amount in Sum, the staff member
 * who created it and when, an optional card and person name, and a free-text comment.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace telmeRex.MSSQL.Models
{
    public class Compensation
    {
        /// <summary>
        /// The DataAnnotations [Key] attribute marks Id as the primary key.
        /// </summary>
        [Key]
        public int Id { get; set; }
        public int ClientId { get; set; }
        public DateTime CreateDate { get; set; }
        public int StaffId { get; set; }
        public long? CardId { get; set; }
        public Guid? guid_1c { get; set; }
        public string? FirstName { get; set; }
        public string? SecondName { get; set; }
        public string? ThirdName { get; set; }
        public decimal Sum { get; set; }
        public string? Comment { get; set; }

        /// <summary>
        /// The navigation is typed as Client1, not Client, and pairs with ClientId.
        /// </summary>
        public virtual Client1 Client { get; set; }
    }
}
