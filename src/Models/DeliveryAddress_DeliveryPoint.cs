/*
 * Joins one DeliveryAddress to one CateringPoint, each through its id field and a matching
 * navigation property.
 */
namespace telmeRex.MSSQL.Models
{
    public class DeliveryAddress_DeliveryPoint
    {
        public int Id { get; set; }
        public int DeliveryAddressId { get; set; }
        public int CateringPointId { get; set; }

        public virtual CateringPoint CateringPoint { get; set; }
        public virtual DeliveryAddress DeliveryAddress { get; set; }
    }
}
