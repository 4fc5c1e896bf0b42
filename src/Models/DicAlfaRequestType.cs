/*
 * A lookup of request types keyed by a short Id, each listing its AlfaOrders in a collection the
 * constructor creates empty.
 */
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class DicAlfaRequestType
    {
        public DicAlfaRequestType()
        {
            AlfaOrders = new HashSet<AlfaOrders>();
        }

        public short Id { get; set; }
        public string Description { get; set; }

        public  virtual ICollection<AlfaOrders> AlfaOrders { get; set; }
    }
}
