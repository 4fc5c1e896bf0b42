/*
 * Describes a client's delivery address with its text, label, optional coordinates, product type
 * and order creator. It links the address to catering points, staff and future staff settings. The
 * constructor starts all three collections as empty sets, so items can be added to a new instance
 * at once.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DeliveryAddress
    {
        public DeliveryAddress()
        {
            DeliveryAddress_DeliveryPoint = new HashSet<DeliveryAddress_DeliveryPoint>();
            Staff_FutureSetting = new HashSet<Staff_FutureSetting>();
            Staffs = new HashSet<Staff>();
        }

        public int Id { get; set; }
        public int ClientId { get; set; }
        public string Address { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Lat and Lng are nullable, so an address can be stored without coordinates.
        /// </summary>
        public double? Lat { get; set; }
        public double? Lng { get; set; }
        public short ProductType { get; set; }
        public string AddressLabel { get; set; }
        /// <summary>
        /// OrderCreator is a nullable byte with no navigation property in this class.
        /// </summary>
        public byte? OrderCreator { get; set; }

        public virtual Client Client { get; set; }
        public virtual ICollection<DeliveryAddress_DeliveryPoint> DeliveryAddress_DeliveryPoint { get; set; }
        public virtual ICollection<Staff_FutureSetting> Staff_FutureSetting { get; set; }
        public virtual ICollection<Staff> Staffs { get; set; }
    }
}
