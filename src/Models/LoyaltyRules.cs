/*
 * A loyalty rule for one catering point, holding PointToPrize and a prize name, a deletion flag,
 * and creation and optional update audit data. Scorings refer back to the rule, and that
 * collection starts empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class LoyaltyRules
    {
        public LoyaltyRules()
        {
            Scorings = new HashSet<Scoring>();
        }

        public int Id { get; set; }
        public int CateringPointId { get; set; }
        public int PointToPrize { get; set; }
        public string PrizeName { get; set; }
        public bool IsDeleted { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedUtc { get; set; }
        /// <summary>
        /// The update pair is nullable, unlike the required CreatedBy and CreatedUtc.
        /// </summary>
        public int? UpdatedBy { get; set; }
        public DateTime? UpdatedUtc { get; set; }

        public virtual CateringPoint CateringPoint { get; set; }
        public virtual User CreatedByNavigation { get; set; }
        public virtual User UpdatedByNavigation { get; set; }
        public virtual ICollection<Scoring> Scorings { get; set; }
    }
}
