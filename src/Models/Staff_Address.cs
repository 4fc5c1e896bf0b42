/*
 * Model of a named address of a staff member with optional entrance, floor and apartment and
 * required decimal latitude and longitude.
 */
#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class Staff_Address
    {
        public int StaffId { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Entrance is a byte, so it holds 0 to 255, while Floor and Apartment are shorts.
        /// </summary>
        public byte? Entrance { get; set; }
        public short? Floor { get; set; }
        public short? Apartment { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }

        public virtual Staff Staff { get; set; }
    }
}
