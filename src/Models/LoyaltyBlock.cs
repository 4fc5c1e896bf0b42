/*
 * A numbered block with an offset, shared by the catering points in its collection, which starts
 * empty.
 */
using System.Collections.Generic;
namespace telmeRex.MSSQL.Models
{
    public partial class LoyaltyBlock
    {
        public LoyaltyBlock()
        {
            CateringPoints = new HashSet<CateringPoint>();
        }
        public int Id { get; set; }
        public int BlockNumber { get; set; }
        public int BlockOffset { get; set; }
        public virtual ICollection<CateringPoint> CateringPoints { get; set; }
    }
}
