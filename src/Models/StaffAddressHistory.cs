/*
 * Model of an address history entry that keeps geo address data as a JSON string for a client and,
 * since StaffId is nullable, optionally for a staff member.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class StaffAddressHistory
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int? StaffId { get; set; }
        public string GeoAddressJson { get; set; }
        public DateTime? CreateDateUtc { get; set; }

        public virtual Client Client { get; set; }
        public virtual Staff Staff { get; set; }
    }
}
