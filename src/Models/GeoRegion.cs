/*
 * Defines a region that belongs directly to one catering point through CateringPointId. It holds a
 * code, a name, order-commit minutes, a minimum sum, an optional radius with a center address, and
 * optional shipping settings. Orders reference the region through OrderStaffs.
 */
using System;
using System.Collections.Generic;
namespace telmeRex.MSSQL.Models
{
    public partial class GeoRegion
    {
        public GeoRegion()
        {
            this.CateringPoint_GeoRegion = new HashSet<CateringPoint_GeoRegion>();
            OrderStaffs = new HashSet<OrderStaff>();
        }
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// This single required owner is separate from the CateringPoint_GeoRegion join collection,
        /// so a region has one direct catering point plus any number of join rows.
        /// </summary>
        public int CateringPointId { get; set; }
        public int OrderCommitMinutes { get; set; }
        public decimal MinSum { get; set; }
        public bool IsDeleted { get; set; }
        public Nullable<decimal> Radius { get; set; }
        public string CenterAddress { get; set; }
        public Nullable<int> ShippingSettingId { get; set; }
        public virtual CateringPoint CateringPoint { get; set; }
        public virtual ShippingSettings ShippingSetting { get; set; }
        public virtual ICollection<CateringPoint_GeoRegion> CateringPoint_GeoRegion { get; set; }
        public virtual ICollection<OrderStaff> OrderStaffs { get; set; }
    }
}
