/*
 * Holds a snapshot of a client's settings under its own HistoryId, repeating most Client fields
 * such as requisites, product flags, commissions, prices and audit data. It adds SyncStopDateUtc
 * and leaves out several Client fields, among them TaxValue, IsTakeAwayAllow, IsQRPaymentAllow and
 * the quarantine and corporate card settings. A few fields differ in nullability from Client, so
 * copying values between the two needs care.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class ClientHistory
    {
        public int HistoryId { get; set; }

        public string OrganizationName { get; set; } = null!;

        public short ClinetTypeId { get; set; }

        public string Post { get; set; } = null!;

        public string? ContactPersonName { get; set; }

        public string Email { get; set; } = null!;

        public string Address { get; set; } = null!;

        public string INN { get; set; } = null!;

        public string? KPP { get; set; }

        public string BankName { get; set; } = null!;

        public string CorrespondentAccount { get; set; } = null!;

        public string SettlementAccount { get; set; } = null!;

        public int CityId { get; set; }

        public string BankBIK { get; set; } = null!;

        public string? FactAddress { get; set; }

        public string? Phone { get; set; }

        public string? Fax { get; set; }

        public string? WebSite { get; set; }

        public short OrganizationType { get; set; }

        public bool IsDeleted { get; set; }

        /// <summary>
        /// Present only on this history class; Client has no such field.
        /// </summary>
        public DateTime? SyncStopDateUtc { get; set; }

        public double CommissionLunch { get; set; }

        public double CommissionMenu { get; set; }

        /// <summary>
        /// The client this snapshot belongs to, reached through IdNavigation; HistoryId, not this,
        /// identifies the row itself.
        /// </summary>
        public int Id { get; set; }

        public string LegalEntity { get; set; } = null!;

        public int DebtDaysCount { get; set; }

        public decimal MinBalance { get; set; }

        public decimal CabinetPrice { get; set; }

        public int ClientGroupId { get; set; }

        /// <summary>
        /// Nullable here, as it is on Client.
        /// </summary>
        public bool? IsFizikAllow { get; set; }

        public bool IsDeliveryAllow { get; set; }

        public string? ShortName { get; set; }

        public bool HideReports { get; set; }

        public bool AllowJoinDelivery { get; set; }

        public bool DeliveryWithoutDeviceAllowed { get; set; }

        public bool ShowPurseSum { get; set; }

        public bool IsSnackBarAllow { get; set; }

        public bool IsLineCookAllow { get; set; }

        public bool IsRationDeliveryAllow { get; set; }

        public decimal CardPrice { get; set; }

        public bool IsPersonalCabinetsAllow { get; set; }

        public byte DeliveryOrderCreator { get; set; }

        public byte DeliveryOrderViewer { get; set; }

        public byte JoinDeliveryOrderViewer { get; set; }

        public byte JoinDeliveryOrderCreator { get; set; }

        public bool IsCardTelmeRexAllow { get; set; }

        public int? CreatedBy { get; set; }

        public int? UpdatedBy { get; set; }

        /// <summary>
        /// Required here but nullable on Client, so copying a client whose UpdatedDateUtc is null
        /// needs some value chosen for this field.
        /// </summary>
        public DateTime UpdatedDateUtc { get; set; }

        public DateTime? CreatedDateUtc { get; set; }

        public bool IsVendingAllow { get; set; }

        public string OGRN { get; set; } = null!;

        /// <summary>
        /// Kept without a TaxValue field, so the tax rate in force when the snapshot was taken is
        /// not recorded in this row.
        /// </summary>
        public bool WithVAT { get; set; }

        public string ContractNumber { get; set; } = null!;

        public short? ContractStatus { get; set; }

        public int? Manager { get; set; }

        public short? RequestType { get; set; }

        public short? ClientPaymentScheme { get; set; }

        public short? ClientPaymentForm { get; set; }

        public double? Lat { get; set; }

        public double? Lng { get; set; }

        /// <summary>
        /// Nullable here, while the matching field on Client is a plain decimal.
        /// </summary>
        public decimal? SodexoCommission { get; set; }

        public string? SodexoContractNumber { get; set; }

        public virtual DicCity City { get; set; } = null!;

        /// <summary>
        /// Required here, while Client declares its ClientGroup reference as optional.
        /// </summary>
        public virtual ClientGroup ClientGroup { get; set; } = null!;

        public virtual DicClientType ClinetType { get; set; } = null!;

        public virtual User? CreatedByNavigation { get; set; }

        public virtual Client IdNavigation { get; set; } = null!;

        public virtual DicOrganizationType OrganizationTypeNavigation { get; set; } = null!;

        public virtual User? UpdatedByNavigation { get; set; }
    }
}
