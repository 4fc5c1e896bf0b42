using telmeRex.MSSQL.Models;

using System;

namespace telmeRex.MSSQL.Models
{
    [Serializable]
    public partial class JoinDeliveryOrderStaff : OrderStaff
    {
    }
}
