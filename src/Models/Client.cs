/*
 * Describes a client organization: requisites, contact data, commission and price settings, one
 * flag per offered product, audit ids and dates, references to its city, group, type and users,
 * and collections of the records tied to it. Two pieces of logic sit on this data. GetProducts
 * turns the product flags into a list of short product codes. The CalcTax methods pull out the tax
 * already contained in a sum: only the instance overload reads WithVAT and TaxValue, while the
 * static ones take the rate as an argument.
 */
using telmeRex.MSSQL.Models.NewCompensation;
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models;

public partial class Client
{
    public int Id { get; set; }

    public string OrganizationName { get; set; } = null!;

    /// <summary>
    /// Id of the client type; the matching object is reached through ClinetType.
    /// </summary>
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

    /// <summary>
    /// Id of the organization type; the matching object is reached through
    /// OrganizationTypeNavigation.
    /// </summary>
    public short OrganizationType { get; set; }

    public bool IsDeleted { get; set; }

    public double CommissionLunch { get; set; }

    public double CommissionMenu { get; set; }

    public string LegalEntity { get; set; } = null!;

    public int DebtDaysCount { get; set; }

    public decimal MinBalance { get; set; }

    /// <summary>
    /// Nullable, unlike the other product flags: GetProducts adds Physical only when this is
    /// exactly true, so null and false both leave it out.
    /// </summary>
    public bool? IsFizikAllow { get; set; }

    public bool IsDeliveryAllow { get; set; }

    public string? ShortName { get; set; }

    public decimal CabinetPrice { get; set; }

    public bool HideReports { get; set; }

    public bool AllowJoinDelivery { get; set; }

    public bool DeliveryWithoutDeviceAllowed { get; set; }

    public bool ShowPurseSum { get; set; }

    public int ClientGroupId { get; set; }

    public bool IsSnackBarAllow { get; set; }

    public bool IsLineCookAllow { get; set; }

    public bool IsRationDeliveryAllow { get; set; }

    public decimal CardPrice { get; set; }

    public bool IsPersonalCabinetsAllow { get; set; }

    public bool IsQRPaymentAllow { get; set; }

    public byte DeliveryOrderCreator { get; set; }

    public byte DeliveryOrderViewer { get; set; }

    public byte JoinDeliveryOrderViewer { get; set; }

    public byte JoinDeliveryOrderCreator { get; set; }

    public bool IsCardTelmeRexAllow { get; set; }

    /// <summary>
    /// CreatedBy and UpdatedBy hold user ids; the users themselves are reached through
    /// CreatedByNavigation and UpdatedByNavigation.
    /// </summary>
    public int? CreatedBy { get; set; }

    public int? UpdatedBy { get; set; }

    public DateTime? CreatedDateUtc { get; set; }

    public DateTime? UpdatedDateUtc { get; set; }

    public bool IsVendingAllow { get; set; }

    public string OGRN { get; set; } = null!;

    /// <summary>
    /// Gates the instance CalcTaxSum: when false it returns zero whatever TaxValue holds.
    /// </summary>
    public bool WithVAT { get; set; }

    /// <summary>
    /// Tax rate in percent used by the instance CalcTaxSum; as a byte it ranges from 0 to 255, and
    /// 0 always yields zero tax.
    /// </summary>
    public byte TaxValue { get; set; }

    public string ContractNumber { get; set; } = null!;

    public short? ContractStatus { get; set; }

    /// <summary>
    /// User id of the manager, reached as an object through ManagerNavigation.
    /// </summary>
    public int? Manager { get; set; }

    public short? RequestType { get; set; }

    public short? ClientPaymentScheme { get; set; }

    public short? ClientPaymentForm { get; set; }

    public double? Lat { get; set; }

    public double? Lng { get; set; }

    public bool IsTakeAwayAllow { get; set; }

    public bool? IsJoinDeliveryAddressesFixed { get; set; }

    public short AccumulatedCompensationRule { get; set; }

    public bool InQuarantine { get; set; }

    public string? QuarantineDescription { get; set; }

    public bool IsCorporateBankCardAllowed { get; set; }

    public TimeSpan? CorporateBankCardWriteOffTime { get; set; }

    public bool AllowSendingReminderMessages { get; set; }

    public int? RepresentationExpensesStaffId { get; set; }

    public int? LineCookDeliveryPointId { get; set; }

    public DateTime? AccumulatedCompensationResetedUtc { get; set; }

    public decimal SodexoCommission { get; set; }

    public string? SodexoContractNumber { get; set; }

    public Guid? NewClientId { get; set; }

    /// <summary>
    /// References initialised with null! are required and expected to be assigned after
    /// construction; those typed with ? may stay null.
    /// </summary>
    public virtual DicCity City { get; set; } = null!;

    public virtual ClientGroup? ClientGroup { get; set; }

    public virtual DicClientType ClinetType { get; set; } = null!;

    public virtual User? CreatedByNavigation { get; set; }

    public virtual CateringPoint? LineCookDeliveryPoint { get; set; }

    public virtual User? ManagerNavigation { get; set; }

    public virtual DicOrganizationType OrganizationTypeNavigation { get; set; } = null!;

    public virtual Staff? RepresentationExpensesStaff { get; set; }

    public virtual User? UpdatedByNavigation { get; set; }

    /// <summary>
    /// Every collection starts as an empty HashSet, so a new client can be filled or enumerated
    /// without null checks.
    /// </summary>
    public virtual ICollection<AccessibleArea_Client> AccessibleArea_Client { get; set; } = new HashSet<AccessibleArea_Client>();

    public virtual ICollection<AlfaOrders> AlfaOrders { get; set; } = new HashSet<AlfaOrders>();

    public virtual ICollection<AllowedCateringPointClient> AllowedCateringPointClients { get; set; } = new HashSet<AllowedCateringPointClient>();

    public virtual ICollection<BindingCard> BindingCards { get; set; } = new HashSet<BindingCard>();

    public virtual ICollection<CabinetPayments> CabinetPayments { get; set; } = new HashSet<CabinetPayments>();

    public virtual ICollection<Cards> Cards { get; set; } = new HashSet<Cards>();

    public virtual ICollection<CardsHistory> CardsHistories { get; set; } = new HashSet<CardsHistory>();

    public virtual ICollection<CateringPoint_MinDeliverySum> CateringPoint_MinDeliverySum { get; set; } = new HashSet<CateringPoint_MinDeliverySum>();

    public virtual ICollection<CateringPoint_SpecialClientSettings> CateringPoint_SpecialClientSettings { get; set; } = new HashSet<CateringPoint_SpecialClientSettings>();

    public virtual ICollection<CateringPoint> CateringPoints { get; set; } = new HashSet<CateringPoint>();

    public virtual ICollection<ClientAccount> ClientAccounts { get; set; } = new HashSet<ClientAccount>();

    public virtual ICollection<ClientCommission> ClientCommissions { get; set; } = new HashSet<ClientCommission>();

    public virtual ICollection<ClientHistory> ClientHistories { get; set; } = new HashSet<ClientHistory>();

    public virtual ICollection<ClientNotificationSend> ClientNotificationSends { get; set; } = new HashSet<ClientNotificationSend>();

    public virtual ICollection<ClientNotification> ClientNotifications { get; set; } = new HashSet<ClientNotification>();

    public virtual ICollection<Client_CateringPoint> Client_CateringPoint { get; set; } = new HashSet<Client_CateringPoint>();

    /// <summary>
    /// Client_Commission refers to Client twice, through ClientId and through OrganisationId, so
    /// this class keeps one collection for each of those two references.
    /// </summary>
    public virtual ICollection<Client_Commission> Client_CommissionClient { get; set; } = new HashSet<Client_Commission>();

    public virtual ICollection<Client_Commission> Client_CommissionOrganisation { get; set; } = new HashSet<Client_Commission>();

    public virtual ICollection<Client_CommissionRule> Client_CommissionRule { get; set; } = new HashSet<Client_CommissionRule>();

    public virtual ICollection<Client_DeliveryPoint> Client_DeliveryPoint { get; set; } = new HashSet<Client_DeliveryPoint>();

    public virtual ICollection<ContactPerson> ContactPersons { get; set; } = new HashSet<ContactPerson>();

    public virtual ICollection<DeliveryAddress> DeliveryAddresses { get; set; } = new HashSet<DeliveryAddress>();

    public virtual ICollection<MenuClient> MenuClients { get; set; } = new HashSet<MenuClient>();

    public virtual ICollection<OrderStaff> OrderStaffs { get; set; } = new HashSet<OrderStaff>();

    public virtual ICollection<PaymentRelation> PaymentRelations { get; set; } = new HashSet<PaymentRelation>();

    public virtual ICollection<ReportingPeriod> ReportingPeriods { get; set; } = new HashSet<ReportingPeriod>();

    public virtual ICollection<Report> Reports { get; set; } = new HashSet<Report>();

    public virtual ICollection<RestaurantRequest> RestaurantRequests { get; set; } = new HashSet<RestaurantRequest>();

    public virtual ICollection<StaffAddressHistory> StaffAddressHistories { get; set; } = new HashSet<StaffAddressHistory>();

    public virtual ICollection<StaffHistory> StaffHistories { get; set; } = new HashSet<StaffHistory>();

    public virtual ICollection<Staff_FutureSetting> Staff_FutureSetting { get; set; } = new HashSet<Staff_FutureSetting>();

    public virtual ICollection<Staff> Staffs { get; set; } = new HashSet<Staff>();

    public virtual ICollection<Transaction> Transactions { get; set; } = new HashSet<Transaction>();

    public virtual ICollection<UncommittedTransaction> UncommittedTransactions { get; set; } = new HashSet<UncommittedTransaction>();

    public virtual ICollection<UnsubscribedNotificationClient> UnsubscribedNotificationClients { get; set; } = new HashSet<UnsubscribedNotificationClient>();

    public virtual ICollection<User_Client> User_Client { get; set; } = new HashSet<User_Client>();

    public virtual ICollection<VendingDevice> VendingDevices { get; set; } = new HashSet<VendingDevice>();

    public virtual ICollection<AllowedRestaurantsGroups> AllowedRestaurantsGroups { get; set; } = new HashSet<AllowedRestaurantsGroups>();

    /// <summary>
    /// Checks the product flags one by one in a fixed order and appends the matching Products value
    /// cast to short, so each code appears at most once and the order never depends on the data. A
    /// client with only IsDeliveryAllow and IsQRPaymentAllow set yields [Delivery, QrPayment]; with
    /// no flag set the list is empty, never null.
    /// </summary>
    public virtual IEnumerable<short> GetProducts()
    {
        List<short> products = [];

        if (IsCardTelmeRexAllow)
            products.Add((short)Shared.Enums.Client.Products.Card);

        if (IsDeliveryAllow)
            products.Add((short)Shared.Enums.Client.Products.Delivery);

        if (AllowJoinDelivery)
            products.Add((short)Shared.Enums.Client.Products.JoinDelivery);

        if (IsTakeAwayAllow)
            products.Add((short)Shared.Enums.Client.Products.TakeAway);

        if (IsVendingAllow)
            products.Add((short)Shared.Enums.Client.Products.Vending);

        if (IsPersonalCabinetsAllow)
            products.Add((short)Shared.Enums.Client.Products.Cabinets);

        // The is true pattern lets the nullable flag be tested without a null check; null counts
        // as not allowed.
        if (IsFizikAllow is true)
            products.Add((short)Shared.Enums.Client.Products.Physical);

        if (IsRationDeliveryAllow)
            products.Add((short)Shared.Enums.Client.Products.RationDelivery);

        if (IsSnackBarAllow)
            products.Add((short)Shared.Enums.Client.Products.SnackBar);

        if (IsLineCookAllow)
            products.Add((short)Shared.Enums.Client.Products.LineCook);

        if (IsQRPaymentAllow)
            products.Add((short)Shared.Enums.Client.Products.QrPayment);

        return products;
    }

    /// <summary>
    /// Returns zero whenever WithVAT is false; otherwise it extracts the tax using the client's own
    /// TaxValue. With WithVAT true, TaxValue 20 and sum 120 the result is 120 * 20 / 120 = 20.
    /// </summary>
    public decimal CalcTaxSum(decimal sum) => WithVAT ? CalcTax(TaxValue, sum) : decimal.Zero;

    /// <summary>
    /// Static form for callers that already know the rate: it never consults WithVAT, so any
    /// nonzero taxValue yields tax.
    /// </summary>
    public static decimal CalcTaxSum(byte taxValue, decimal sum) => CalcTax(taxValue, sum);

    /// <summary>
    /// Same extraction on a sum in kopecks, rounded to a whole int. Math.Round on a decimal rounds
    /// halves to the even neighbour: with taxValue 20, sum 3 gives 0.5 and rounds to 0, while sum 9
    /// gives 1.5 and rounds to 2. The cast to int throws OverflowException if the result exceeds
    /// the int range.
    /// </summary>
    public static int CalcTaxSumInKopecks(byte taxValue, decimal sumInKopecks)
        => (int)Math.Round(CalcTax(taxValue, sumInKopecks));

    /// <summary>
    /// Treats sum as already including tax at taxValue percent and returns the tax part, sum * rate
    /// / (100 + rate). For rate 20 and sum 1200 that is 1200 * 20 / 120 = 200, leaving 1000 net.
    /// Multiplying before dividing keeps decimal precision. A rate of 0 short-circuits to zero, and
    /// the byte range keeps the divisor between 101 and 355.
    /// </summary>
    private static decimal CalcTax(byte taxValue, decimal sum)
        => taxValue > 0 ? sum * taxValue / (100 + taxValue) : decimal.Zero;
}
