/*
 * An image file record that optionally belongs to a catering point or a news item. It carries main
 * and logo flags and required creator audit data.
 */
using System;
namespace telmeRex.MSSQL.Models
{
    public partial class Images
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Both owner ids are nullable, and nothing in this class requires exactly one of them to
        /// be set.
        /// </summary>
        public Nullable<int> CateringPointId { get; set; }
        public Nullable<int> NewsId { get; set; }
        public bool IsMainImage { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDateUtc { get; set; }
        public bool IsLogoImage { get; set; }
        public virtual CateringPoint CateringPoint { get; set; }
        public virtual User CreatedByNavigation { get; set; }
        public virtual News News { get; set; }
    }
}
