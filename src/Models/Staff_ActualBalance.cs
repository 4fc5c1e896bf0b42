/*
 * Model of a per-staff balance breakdown keyed by StaffId: balance, compensation, organisation and
 * personal limits, accumulated compensation sum and a comment, with its update time.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class Staff_ActualBalance
    {
        public int StaffId { get; set; }
        public DateTime UpdatedUtc { get; set; }
        public decimal Balance { get; set; }
        public decimal Compensation { get; set; }
        public decimal OrganisationLimit { get; set; }
        public decimal PersonalLimit { get; set; }
        public string Comment { get; set; }
        public decimal AccumulatedCompensationSum { get; set; }

        public virtual Staff Staff { get; set; }
    }
}
