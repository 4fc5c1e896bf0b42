/*
 * Model of a shipping setting: a base ShipSum and a Type tied to one delivery catering point
 * through DeliveryCateringPointId. It also carries navigation collections to catering points, geo
 * regions and sum-dependent correlation rows.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class ShippingSettings
    {
        /// <summary>
        /// Starts all three collections as empty sets, so a new instance can be filled without null
        /// checks.
        /// </summary>
        public ShippingSettings()
        {
            SumOrderCorrelations = new HashSet<ShippingSumOrderCorrelation>();
            CateringPoints = new HashSet<CateringPoint>();
            GeoRegions = new HashSet<GeoRegion>();
        }

        public int Id { get; set; }
        public int DeliveryCateringPointId { get; set; }
        public decimal ShipSum { get; set; }
        public byte Type { get; set; }

        public virtual CateringPoint DeliveryCateringPoint { get; set; }
        public virtual ICollection<CateringPoint> CateringPoints { get; set; }
        public virtual ICollection<GeoRegion> GeoRegions { get; set; }
        public virtual ICollection<ShippingSumOrderCorrelation> SumOrderCorrelations { get; set; }
    }
}
