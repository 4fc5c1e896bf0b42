/*
 * A narrower device record holding a serial number, last sync time and catering point, linked to
 * CateringPoint1 rather than CateringPoint.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public class Device1
    {
        public int Id { get; set; }
        public string SerialNumber { get; set; }
        public DateTime? LastSynchroDateUtc { get; set; }
        public int CateringPointId { get; set; }

        public virtual CateringPoint1 CateringPoint { get; set; }
    }
}
