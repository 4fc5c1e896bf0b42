/*
 * A rule belongs to one compensation and starts from the TimeSpan TimeFrom. It lists the product
 * types it covers as RuleProduct rows and has its own IsDeleted flag.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models.NewCompensation
{
    public partial class Rule
    {
        public Rule()
        {
            RuleProducts = new HashSet<RuleProduct>();
        }

        public int Id { get; set; }
        public int CompensationId { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public bool IsDeleted { get; set; }

        public virtual CompensationNew Compensation { get; set; }

        public virtual ICollection<RuleProduct> RuleProducts { get; set; }
    }
}
