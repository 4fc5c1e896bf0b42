/*
 * Catering point row with address, descriptions, schedule times, delivery, take-away and loyalty
 * settings, feature flags and menu sync settings. Scalar keys such as CityId, ClientId, TypeId and
 * LoyaltyBlockId sit next to reference navigations that EF Core pairs with them by name. The many
 * collection navigations reach join tables and rows such as devices, menus, transactions and
 * ratings. Every collection starts as an empty HashSet, and every bool starts false on a new
 * instance.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models;

public partial class CateringPoint
{
    public int Id { get; set; }

    /// <summary>
    /// Pairs with the City navigation by the name plus Id convention.
    /// </summary>
    public int CityId { get; set; }

    /// <summary>
    /// Key for the single Client reference; the Clients collection further down is a separate
    /// relationship.
    /// </summary>
    public int ClientId { get; set; }

    /// <summary>
    /// Non-nullable string initialised to null!, so it has to be set before saving; EF Core treats
    /// a non-nullable reference property as a required column.
    /// </summary>
    public string Address { get; set; } = null!;

    /// <summary>
    /// Raw status code; StatusNavigation is the DicCateringPointStatus reference that shares this
    /// name.
    /// </summary>
    public short Status { get; set; }

    public string? Description { get; set; }

    public string? WebSite { get; set; }

    public string? Phones { get; set; }

    public string? WorkTime { get; set; }

    public string? WorkTimeWeekends { get; set; }

    public string? LunchTime { get; set; }

    public string? LunchDescription { get; set; }

    public string? BreakfastTime { get; set; }

    public string? BreakfastDescription { get; set; }

    public string? Discounts { get; set; }

    /// <summary>
    /// Byte, so only values 0 to 255 fit.
    /// </summary>
    public byte HourReportTime { get; set; }

    public int? RubToPoint { get; set; }

    public bool IsDeliveryPoint { get; set; }

    public string? DeliveryTime { get; set; }

    public TimeSpan? SendOrderTime { get; set; }

    public bool IsWeekend { get; set; }

    public decimal? MinDeliverySum { get; set; }

    public string? OrderEmail { get; set; }

    public int? LoyaltyBlockId { get; set; }

    public bool IsLoyaltyActive { get; set; }

    /// <summary>
    /// Lat and Lng are each nullable on their own, and nothing in this class requires both to be
    /// set together.
    /// </summary>
    public double? Lat { get; set; }

    public double? Lng { get; set; }

    public TimeSpan? DeliveryPreOrderTime { get; set; }

    public TimeSpan? DeliveryOrderCommitTime { get; set; }

    public TimeSpan? DeliveryOrderTransactionTime { get; set; }

    public int DeviceBlockReminderHours { get; set; }

    public int DeviceBlockHours { get; set; }

    public bool IsHidden { get; set; }

    /// <summary>
    /// Both optional decimals; this class does not relate MinLunchPrice to MaxLunchPrice.
    /// </summary>
    public decimal? MinLunchPrice { get; set; }

    public decimal? MaxLunchPrice { get; set; }

    /// <summary>
    /// Required like Address: null! only silences the compiler, so a real value must be assigned
    /// before saving.
    /// </summary>
    public string Name { get; set; } = null!;

    /// <summary>
    /// Nullable key, so the Type reference may be absent.
    /// </summary>
    public short? TypeId { get; set; }

    public DateTime? PublishedDateUtc { get; set; }

    public string? LunchWebLink { get; set; }

    public TimeSpan? LunchTimeFrom { get; set; }

    public TimeSpan? LunchTimeTo { get; set; }

    public string? LoyaltyDescription { get; set; }

    public int? JoinDeliveryOrderCommitMinutes { get; set; }

    public decimal? JoinDeliveryMinSum { get; set; }

    public bool IsJoinDeliveryActive { get; set; }

    public string? JoinDeliveryDescription { get; set; }

    public decimal? JoinDeliveryShippingSum { get; set; }

    public decimal? JoinMinSumForDiscount { get; set; }

    /// <summary>
    /// Nullable, while JoinDiscountPercentLunch is a plain short, so on a new instance the lunch
    /// value is 0 and this one is null.
    /// </summary>
    public short? JoinDiscountPercent { get; set; }

    public bool DeliveryWithoutDevice { get; set; }

    /// <summary>
    /// ChangedBy and ChangedDateUtc are non-nullable, so every row names the User who changed it,
    /// reached through ChangedByNavigation.
    /// </summary>
    public int ChangedBy { get; set; }

    public DateTime ChangedDateUtc { get; set; }

    public string? SearchWords { get; set; }

    public string? DeliveryDescription { get; set; }

    public string? PromotionDescription { get; set; }

    public short JoinDiscountPercentLunch { get; set; }

    public short TelmeRexOnlineDiscount { get; set; }

    public string? MenuSyncUrl { get; set; }

    public int? MenuSyncType { get; set; }

    public string? MenuSyncExceptCategories { get; set; }

    public string? MenuSyncExceptDishes { get; set; }

    public string? MenuSyncImagesUrl { get; set; }

    public string? MenuSyncCategoriesDishesDescription { get; set; }

    /// <summary>
    /// These Is…Active flags have no initializer, so each is false on a new instance until set.
    /// </summary>
    public bool IsSnackBarActive { get; set; }

    public bool IsLineCookActive { get; set; }

    public bool IsRationDeliveryActive { get; set; }

    public bool IsCardTelmeRexActive { get; set; }

    public bool IsQrPaymentActive { get; set; }

    public bool IsCorporateEventActive { get; set; }

    public string? MenuSyncCopyCategories { get; set; }

    public string? JoinMenuUploadMethod { get; set; }

    public string? JoinSpecialDiscountDescription { get; set; }

    public string? JoinLunchDescription { get; set; }

    public string? JoinOrderSendMethodDescription { get; set; }

    public string? JoinDeliveryPhone { get; set; }

    public string? DeliveryContacts { get; set; }

    public string? JoinOrderEmail { get; set; }

    public bool IsVendingActive { get; set; }

    public bool JoinRoundKop { get; set; }

    public string? WhereToCommentEmail { get; set; }

    public string? JoinOrderDisputeEmail { get; set; }

    public string? OrderDisputeEmail { get; set; }

    public int? DeliveryCommitDays { get; set; }

    public bool IsTakeAwayActive { get; set; }

    public int? TakeAwayOrderCommitMinutes { get; set; }

    /// <summary>
    /// LogoId and BackGroundId are plain optional Guid values with no navigation property in this
    /// class.
    /// </summary>
    public Guid? LogoId { get; set; }

    public Guid? BackGroundId { get; set; }

    public string? MenuSyncBaseUrl { get; set; }

    public string? IntegrationSettings { get; set; }

    public bool NotWorkingOnDayOff { get; set; }

    public string? IntegrationPaymentMethod { get; set; }

    public bool JoinPreOrderAllow { get; set; }

    /// <summary>
    /// Byte, so the day count is limited to 0 to 255.
    /// </summary>
    public byte JoinPreOrderDays { get; set; }

    public string? StopListUrl { get; set; }

    public bool JoinFoodstuffActive { get; set; }

    public string? JoinDeliveryCourierPhones { get; set; }

    /// <summary>
    /// Key for the DeliveryShippingSetting reference; the ShippingSettings collection is a separate
    /// relationship to the same type.
    /// </summary>
    public int? DeliveryShippingSettingId { get; set; }

    public bool IsDeliveryGroupByAddressActive { get; set; }

    public TimeSpan? DeliveryLineCookStartTime { get; set; }

    public Guid NewGuidId { get; set; }

    public virtual User ChangedByNavigation { get; set; } = null!;

    public virtual DicCity City { get; set; } = null!;

    public virtual Client Client { get; set; } = null!;

    public virtual ShippingSettings? DeliveryShippingSetting { get; set; }

    public virtual LoyaltyBlock? LoyaltyBlock { get; set; }

    public virtual DicCateringPointStatus StatusNavigation { get; set; } = null!;

    public virtual DicCateringPointType? Type { get; set; }

    /// <summary>
    /// CateringPoint_RationDelivery, CateringPoint_TakeAway and TemporarilyClosed are single
    /// optional references with no key on this side, so the dependent row holds the key and there
    /// is at most one of each per catering point.
    /// </summary>
    public virtual CateringPoint_RationDelivery? CateringPoint_RationDelivery { get; set; }

    public virtual CateringPoint_TakeAway? CateringPoint_TakeAway { get; set; }

    public virtual TemporarilyClosed? TemporarilyClosed { get; set; }

    /// <summary>
    /// Collections start as empty HashSets, so related rows can be added to a new catering point
    /// without a null check.
    /// </summary>
    public virtual ICollection<AccessibleArea_CateringPoint> AccessibleArea_CateringPoint { get; set; } = new HashSet<AccessibleArea_CateringPoint>();

    /// <summary>
    /// Inverse of AllowedCateringPointClient.CateringPoint, holding both active rows and rows with
    /// DeletedUtc set.
    /// </summary>
    public virtual ICollection<AllowedCateringPointClient> AllowedCateringPointClients { get; set; } = new HashSet<AllowedCateringPointClient>();

    public virtual ICollection<CateringPointHistory> CateringPointHistories { get; set; } = new HashSet<CateringPointHistory>();

    public virtual ICollection<CateringPoint_Area> CateringPoint_Area { get; set; } = new HashSet<CateringPoint_Area>();

    public virtual ICollection<CateringPoint_Comment> CateringPoint_Comment { get; set; } = new HashSet<CateringPoint_Comment>();

    public virtual ICollection<CateringPoint_Cuisine> CateringPoint_Cuisine { get; set; } = new HashSet<CateringPoint_Cuisine>();

    public virtual ICollection<CateringPoint_GeoRegion> CateringPoint_GeoRegion { get; set; } = new HashSet<CateringPoint_GeoRegion>();

    public virtual ICollection<CateringPoint_ImageStore> CateringPoint_ImageStore { get; set; } = new HashSet<CateringPoint_ImageStore>();

    public virtual ICollection<CateringPoint_JoinDeliveryPeriods> CateringPoint_JoinDeliveryPeriods { get; set; } = new HashSet<CateringPoint_JoinDeliveryPeriods>();

    public virtual ICollection<CateringPoint_JoinDeliveryPhone> CateringPoint_JoinDeliveryPhone { get; set; } = new HashSet<CateringPoint_JoinDeliveryPhone>();

    public virtual ICollection<MessengerNotificationSetting> MessengerNotificationSettings { get; set; } = new HashSet<MessengerNotificationSetting>();

    public virtual ICollection<CateringPoint_Metro> CateringPoint_Metro { get; set; } = new HashSet<CateringPoint_Metro>();

    public virtual ICollection<CateringPoint_MinDeliverySum> CateringPoint_MinDeliverySum { get; set; } = new HashSet<CateringPoint_MinDeliverySum>();

    public virtual ICollection<CateringPoint_NoCommitDay> CateringPoint_NoCommitDay { get; set; } = new HashSet<CateringPoint_NoCommitDay>();

    public virtual ICollection<CateringPoint_Product> CateringPoint_Product { get; set; } = new HashSet<CateringPoint_Product>();

    public virtual ICollection<CateringPoint_Rating> CateringPoint_Rating { get; set; } = new HashSet<CateringPoint_Rating>();

    public virtual ICollection<CateringPoint_Schedule> CateringPoint_Schedule { get; set; } = new HashSet<CateringPoint_Schedule>();

    public virtual ICollection<CateringPoint_SpecialClientSettings> CateringPoint_SpecialClientSettings { get; set; } = new HashSet<CateringPoint_SpecialClientSettings>();

    public virtual ICollection<CateringPoint_SpecialOffers> CateringPoint_SpecialOffers { get; set; } = new HashSet<CateringPoint_SpecialOffers>();

    public virtual ICollection<CateringPoint_Table> CateringPoint_Table { get; set; } = new HashSet<CateringPoint_Table>();

    public virtual ICollection<CateringPoint_TakeAwayPeriods> CateringPoint_TakeAwayPeriods { get; set; } = new HashSet<CateringPoint_TakeAwayPeriods>();

    public virtual ICollection<ClientNotificationSend> ClientNotificationSends { get; set; } = new HashSet<ClientNotificationSend>();

    public virtual ICollection<Client_CateringPoint> Client_CateringPoint { get; set; } = new HashSet<Client_CateringPoint>();

    public virtual ICollection<Client_DeliveryPoint> Client_DeliveryPoint { get; set; } = new HashSet<Client_DeliveryPoint>();

    /// <summary>
    /// A collection of Client rows distinct from the single Client reference keyed by ClientId, so
    /// the two relationships are tracked separately.
    /// </summary>
    public virtual ICollection<Client> Clients { get; set; } = new HashSet<Client>();

    public virtual ICollection<DeliveryAddress_DeliveryPoint> DeliveryAddress_DeliveryPoint { get; set; } = new HashSet<DeliveryAddress_DeliveryPoint>();

    public virtual ICollection<DeliveryMenu> DeliveryMenus { get; set; } = new HashSet<DeliveryMenu>();

    public virtual ICollection<Device> Devices { get; set; } = new HashSet<Device>();

    public virtual ICollection<DicDishesCategory> DicDishesCategories { get; set; } = new HashSet<DicDishesCategory>();

    /// <summary>
    /// Held alongside the CateringPoint_GeoRegion join collection; the two navigations are separate
    /// in this class.
    /// </summary>
    public virtual ICollection<GeoRegion> GeoRegions { get; set; } = new HashSet<GeoRegion>();

    public virtual ICollection<Images> Images { get; set; } = new HashSet<Images>();

    public virtual ICollection<JobSettings> JobSettings { get; set; } = new HashSet<JobSettings>();

    public virtual ICollection<LoyaltyRules> LoyaltyRules { get; set; } = new HashSet<LoyaltyRules>();

    public virtual ICollection<MenuClient> MenuClients { get; set; } = new HashSet<MenuClient>();

    public virtual ICollection<News> News { get; set; } = new HashSet<News>();

    public virtual ICollection<OrderStaff> OrderStaffs { get; set; } = new HashSet<OrderStaff>();

    /// <summary>
    /// PaymentOrders, Refills, Scorings, Transactions and TransactionsBase also appear as
    /// collections on Cards, so these rows can be reached from either side.
    /// </summary>
    public virtual ICollection<PaymentOrder> PaymentOrders { get; set; } = new HashSet<PaymentOrder>();

    public virtual ICollection<PaymentRelation> PaymentRelations { get; set; } = new HashSet<PaymentRelation>();

    public virtual ICollection<Refill> Refills { get; set; } = new HashSet<Refill>();

    public virtual ICollection<RestaurantRequest> RestaurantRequests { get; set; } = new HashSet<RestaurantRequest>();

    public virtual ICollection<Scoring> Scorings { get; set; } = new HashSet<Scoring>();

    /// <summary>
    /// Collection relationship to ShippingSettings, separate from the single
    /// DeliveryShippingSetting reference.
    /// </summary>
    public virtual ICollection<ShippingSettings> ShippingSettings { get; set; } = new HashSet<ShippingSettings>();

    public virtual ICollection<Transaction> Transactions { get; set; } = new HashSet<Transaction>();

    public virtual ICollection<TransactionBase> TransactionsBase { get; set; } = new HashSet<TransactionBase>();

    public virtual ICollection<UncommittedTransaction> UncommittedTransactions { get; set; } = new HashSet<UncommittedTransaction>();

    public virtual ICollection<User_CateringPoint> User_CateringPoint { get; set; } = new HashSet<User_CateringPoint>();

    public virtual ICollection<VendingDevice> VendingDevices { get; set; } = new HashSet<VendingDevice>();

    public virtual ICollection<CateringPoint_Tag> CateringPoint_Tag { get; set; } = new HashSet<CateringPoint_Tag>();
}
