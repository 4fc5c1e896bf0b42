/*
 * A group keyed by Id links staff members through CustomerGroup rows and compensations through
 * GroupCompensation rows; both collections begin empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models.NewCompensation
{
    public partial class Group
    {
        public Group()
        {
            CustomerGroups = new HashSet<CustomerGroup>();
            GroupCompensations = new HashSet<GroupCompensation>();
        }

        public int Id { get; set; }

        public virtual ICollection<CustomerGroup> CustomerGroups { get; set; }
        public virtual ICollection<GroupCompensation> GroupCompensations { get; set; }
    }
}
