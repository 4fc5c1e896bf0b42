/*
 * A restaurant request status lookup keyed by a short Id, listing the RestaurantRequests in that
 * status in a collection the constructor creates empty.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DicRequestStatus
    {
        public DicRequestStatus()
        {
            RestaurantRequests = new HashSet<RestaurantRequest>();
        }

        public short Id { get; set; }
        public string StatusDescription { get; set; }

        public virtual ICollection<RestaurantRequest> RestaurantRequests { get; set; }
    }
}
