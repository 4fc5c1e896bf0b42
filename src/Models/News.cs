/*
 * A news item with a header, a description, a short type, a publish flag, an optional catering
 * point and creation and update audit data. Its Images collection holds the Images rows whose
 * NewsId points here, and it starts empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class News
    {
        public News()
        {
            this.Images = new HashSet<Images>();
        }

        public int Id { get; set; }
        public string Header { get; set; }
        public string Description { get; set; }
        public short NewsType { get; set; }
        public int? CateringPointId { get; set; }
        public bool IsPublish { get; set; }
        /// <summary>
        /// CreatedBy is nullable here, unlike the other creator fields in these models, though
        /// CreatedDateUtc is still required.
        /// </summary>
        public int? CreatedBy { get; set; }
        public DateTime CreatedDateUtc { get; set; }
        public int? UpdatedBy { get; set; }
        public DateTime? UpdatedDateUtc { get; set; }

        public virtual CateringPoint CateringPoint { get; set; }
        public virtual User CreatedByNavigation { get; set; }
        public virtual User UpdatedByNavigation { get; set; }
        public virtual ICollection<Images> Images { get; set; }
    }
}
