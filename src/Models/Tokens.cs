/*
 * Records a user token keyed by a Guid, with the IP it was created from, the last active IP and
 * time, and a soft-delete flag.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class Tokens
    {
        public Guid UserToken { get; set; }
        public string UserName { get; set; }
        public string IpCreated { get; set; }
        public string LastIpActive { get; set; }
        public DateTime LastDateTimeActive { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime RowCreateDateTimeUTC { get; set; }
    }
}
