/*
 * Model of one sum band of a shipping setting, running from FromSum to a nullable ToSum, paired
 * with ShipSum; a band can be stored without an upper bound.
 */
using System.ComponentModel.DataAnnotations.Schema;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class ShippingSumOrderCorrelation
    {
        public int Id { get; set; }
        public int ShippingSettingId { get; set; }
        public decimal FromSum { get; set; }
        public decimal? ToSum { get; set; }
        public decimal ShipSum { get; set; }

        public virtual ShippingSettings ShippingSetting { get; set; }
    }
}
