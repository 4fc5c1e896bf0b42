/*
 * A compensation has a UTC window from DateFromUtc to an optional DateToUtc and an IsDeleted flag.
 * It holds its rules and the groups it is assigned to through GroupCompensation rows.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models.NewCompensation
{
    public partial class CompensationNew
    {
        public CompensationNew()
        {
            GroupCompensations = new HashSet<GroupCompensation>();
            Rules = new HashSet<Rule>();
        }

        public int Id { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime DateFromUtc { get; set; }
        public DateTime? DateToUtc { get; set; }

        public virtual ICollection<GroupCompensation> GroupCompensations { get; set; }
        public virtual ICollection<Rule> Rules { get; set; }
    }
}
