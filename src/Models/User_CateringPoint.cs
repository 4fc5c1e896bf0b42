/*
 * Link row tying one user to one catering point by id. It also carries a Guid token, a password
 * string limited to 255 characters by StringLength, and a byte TypeId that pairs with the payment
 * order type navigation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace telmeRex.MSSQL.Models
{
    public class User_CateringPoint
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int CateringPointId { get; set; }
        public Guid Token { get; set; }
        [StringLength(255)]
        public string Password { get; set; }
        public byte TypeId { get; set; }

        public virtual CateringPoint CateringPoint { get; set; }
        public virtual DicPaymentOrderType Type { get; set; }
        public virtual User User { get; set; }
    }
}
