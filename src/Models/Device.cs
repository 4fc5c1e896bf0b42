/*
 * Describes a terminal device at a catering point: its serial and native numbers, SIM identifiers,
 * feature flags, version, and timestamps for sync, transactions, activity, creation, update and
 * deletion. Events, reports, requests, scorings and sync states are each attached to the device
 * through a collection. The constructor creates all five collections empty and leaves the
 * CateringPoint reference unset.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public class Device
    {
        #region Reference navigation propert

        public virtual CateringPoint CateringPoint { get; set; }

        public virtual ICollection<DeviceEvent> DeviceEvents { get; set; }
        public virtual ICollection<DeviceReport> DeviceReports { get; set; }
        public virtual ICollection<DeviceRequest> DeviceRequests { get; set; }
        #endregion

        public virtual ICollection<SyncState> SyncStates { get; set; }
        public virtual ICollection<Scoring> Scorings { get; set; }

        public Device()
        {

            DeviceEvents = new HashSet<DeviceEvent>();

            DeviceReports = new HashSet<DeviceReport>();
            DeviceRequests = new HashSet<DeviceRequest>();

            Scorings = new HashSet<Scoring>();
            SyncStates = new HashSet<SyncState>();

        }

        public int Id { get; set; }
        public string SerialNumber { get; set; }
        public DateTime? LastSynchroDateUtc { get; set; }
        public int CateringPointId { get; set; }
        /// <summary>
        /// Deletion is recorded by the IsDeleted flag together with the nullable DateDeleted.
        /// </summary>
        public bool IsDeleted { get; set; }
        public string NativeNumber { get; set; }
        public DateTime? LastTransactionDateUtc { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// VersionNumber is nullable here, while DeviceUpdate.VersionNumber is required.
        /// </summary>
        public int? VersionNumber { get; set; }
        /// <summary>
        /// These are independent feature flags, each a plain bool with no rule linking them.
        /// </summary>
        public bool IsMenu { get; set; }
        public bool IsLunch { get; set; }
        public bool IsPrintRecepie { get; set; }
        public DateTime? DateDeleted { get; set; }
        public string MainIMSI { get; set; }
        public string ExtraIMSI { get; set; }
        public System.DateTime CreatedDateUtc { get; set; }

        public Nullable<System.DateTime> UpdatedDateUtc { get; set; }

        public int CreatedByUser { get; set; }

        /// <summary>
        /// UpdatedByUser is a required int, unlike the nullable UpdatedDateUtc.
        /// </summary>
        public int UpdatedByUser { get; set; }

        public Nullable<System.DateTime> LastActivityDateUtc { get; set; }

        public bool IsLineCook { get; set; }

        public bool IsQrPayment { get; set; }
    }
}
