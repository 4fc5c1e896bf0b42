/*
 * Model of one card's sync record on a device: a 64-bit Id, device and card references, success,
 * deleted and obsolete flags, and the UTC sync time.
 */
using System;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class SyncState
    {
        public long Id { get; set; }
        public int DeviceId { get; set; }
        public long CardId { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsSuccesfull { get; set; }
        public DateTime SyncDateTimeUtc { get; set; }
        public bool IsObsolete { get; set; }

        public virtual Cards Card { get; set; }
        public virtual Device Device { get; set; }
    }
}
