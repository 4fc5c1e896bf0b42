/*
 * A scheduled job setting with a type, a next processing time, a period and a period type, a
 * processed flag and a creation date. It optionally names a catering point and a client. Menus
 * link to it through Job_MenuClient rows, and that collection starts empty.
 */
using System;
using System.Collections.Generic;
namespace telmeRex.MSSQL.Models
{
    public partial class JobSettings
    {
        public JobSettings()
        {
            this.Job_MenuClient = new HashSet<Job_MenuClient>();
        }
        public int Id { get; set; }
        public int Type { get; set; }
        public DateTime NextProcessDateTime { get; set; }
        public int Period { get; set; }
        public short PeriodType { get; set; }
        public Nullable<int> CateringPointId { get; set; }
        public bool IsProcessed { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// ClientId has no Client navigation here, unlike CateringPointId, so the client must be
        /// loaded by id.
        /// </summary>
        public Nullable<int> ClientId { get; set; }
        public virtual CateringPoint CateringPoint { get; set; }
        public virtual ICollection<Job_MenuClient> Job_MenuClient { get; set; }
    }
}
