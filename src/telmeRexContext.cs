/*
 * Exposes the database behind this context to Entity Framework Core, with one DbSet property for
 * each entity type from the Models namespace. A caller builds the context with either constructor,
 * runs LINQ queries against the sets, and calls SaveChanges to write tracked changes back as one
 * unit. All sets share the same change tracker, so an entity loaded through one property is the
 * same tracked instance if it is found again in this context. A context instance serves one unit
 * of work, is not safe for concurrent use, and is disposed by whoever created it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL;

public partial class telmeRexContext : DbContext
{
    /// <summary>
    /// Parameterless constructor, used when the context is created with new and no options; EF Core
    /// design-time tools can also use it. The DbContext base then has no options, so the database
    /// provider must come from an OnConfiguring override. If nothing configures a provider, EF Core
    /// throws InvalidOperationException at first use, such as the first query or SaveChanges, not
    /// at construction.
    /// </summary>
    public telmeRexContext()
    {
    }

    /// <summary>
    /// Takes options that are already built, for example by AddDbContext in dependency injection,
    /// or by new DbContextOptionsBuilder&lt;telmeRexContext&gt;() plus a provider call and .Options
    /// in a test. The parameter is the non-generic DbContextOptions, so a
    /// DbContextOptions&lt;telmeRexContext&gt; is accepted because it derives from it. Options
    /// built for another context type are accepted as well. The base constructor keeps the options
    /// for the life of this instance.
    /// </summary>
    public telmeRexContext(DbContextOptions options)
        : base(options)
    {
    }

    /// <summary>
    /// Each set here is virtual with a public setter. The DbContext base constructor finds such
    /// properties and assigns a set to each, so none is null after construction even though no
    /// initializer is written. The setter also lets a test replace a set, and virtual lets mocking
    /// libraries override the getter. By EF Core convention, each property adds its entity type to
    /// the model, and its name becomes the default table name, so AccessibleArea maps to a table
    /// named AccessibleArea unless configured otherwise.
    /// </summary>
    public virtual DbSet<AccessibleArea> AccessibleArea { get; set; }

    /// <summary>
    /// An underscore in a name, as in AccessibleArea_CateringPoint, means nothing to EF Core. Each
    /// such set is its own entity type, queried, tracked and saved like any other.
    /// </summary>
    public virtual DbSet<AccessibleArea_CateringPoint> AccessibleArea_CateringPoint { get; set; }

    public virtual DbSet<AccessibleArea_Client> AccessibleArea_Client { get; set; }

    public virtual DbSet<AlfaBundle> AlfaBundle { get; set; }

    public virtual DbSet<AlfaBundle_CartItem> AlfaBundle_CartItem { get; set; }

    public virtual DbSet<AlfaCartItem> AlfaCartItem { get; set; }

    public virtual DbSet<AlfaOrderHistory> AlfaOrderHistory { get; set; }

    public virtual DbSet<AlfaOrder_Bundle> AlfaOrder_Bundle { get; set; }

    public virtual DbSet<AlfaOrder_Transaction> AlfaOrder_Transaction { get; set; }

    /// <summary>
    /// The order in which sets are declared has no effect on the model or on the order SaveChanges
    /// writes rows. EF Core orders inserts, updates and deletes from the relationships it knows
    /// between entity types.
    /// </summary>
    public virtual DbSet<AlfaOrders> AlfaOrders { get; set; }

    public virtual DbSet<AlfaRefundOrder> AlfaRefundOrder { get; set; }

    public virtual DbSet<AlfaUnbindOrder> AlfaUnbindOrder { get; set; }

    public virtual DbSet<AlfaRefundOrder_CartItem> AlfaRefundOrder_CartItem { get; set; }

    public virtual DbSet<AlfaSumOrders> AlfaSumOrders { get; set; }

    public virtual DbSet<AllowedCateringPointClient> AllowedCateringPointClient { get; set; }

    public virtual DbSet<BindingCard> BindingCard { get; set; }

    public virtual DbSet<CabinetPayments> CabinetPayments { get; set; }

    public virtual DbSet<CardMask> CardMask { get; set; }

    public virtual DbSet<Cards> Cards { get; set; }

    /// <summary>
    /// Cards1 is a separate CLR type from Cards, so it is its own entity type with the default
    /// table name Cards1. A query through this set returns Cards1 instances, never Cards, and the
    /// reverse holds too.
    /// </summary>
    public virtual DbSet<Cards1> Cards1 { get; set; }

    public virtual DbSet<CardsHistory> CardsHistory { get; set; }

    public virtual DbSet<CateringPoint> CateringPoint { get; set; }

    public virtual DbSet<CateringPoint1> CateringPoint1 { get; set; }

    public virtual DbSet<CateringPointHistory> CateringPointHistory { get; set; }

    public virtual DbSet<CateringPoint_Area> CateringPoint_Area { get; set; }

    public virtual DbSet<CateringPoint_Comment> CateringPoint_Comment { get; set; }

    public virtual DbSet<CateringPoint_Cuisine> CateringPoint_Cuisine { get; set; }

    public virtual DbSet<CateringPoint_GeoRegion> CateringPoint_GeoRegion { get; set; }

    public virtual DbSet<CateringPoint_ImageStore> CateringPoint_ImageStore { get; set; }

    public virtual DbSet<CateringPoint_JoinDeliveryPeriods> CateringPoint_JoinDeliveryPeriods { get; set; }

    public virtual DbSet<CateringPoint_JoinDeliveryPhone> CateringPoint_JoinDeliveryPhone { get; set; }

    public virtual DbSet<CateringPoint_Metro> CateringPoint_Metro { get; set; }

    public virtual DbSet<CateringPoint_MinDeliverySum> CateringPoint_MinDeliverySum { get; set; }

    public virtual DbSet<CateringPoint_NoCommitDay> CateringPoint_NoCommitDay { get; set; }

    public virtual DbSet<CateringPoint_Product> CateringPoint_Product { get; set; }

    public virtual DbSet<CateringPoint_Rating> CateringPoint_Rating { get; set; }

    public virtual DbSet<CateringPoint_RationDelivery> CateringPoint_RationDelivery { get; set; }

    public virtual DbSet<CateringPoint_Schedule> CateringPoint_Schedule { get; set; }

    public virtual DbSet<CateringPoint_SpecialClientSettings> CateringPoint_SpecialClientSettings { get; set; }

    public virtual DbSet<CateringPoint_SpecialOffers> CateringPoint_SpecialOffers { get; set; }

    public virtual DbSet<CateringPoint_Table> CateringPoint_Table { get; set; }

    public virtual DbSet<CateringPoint_TakeAway> CateringPoint_TakeAway { get; set; }

    public virtual DbSet<CateringPoint_TakeAwayPeriods> CateringPoint_TakeAwayPeriods { get; set; }

    public virtual DbSet<Checkin> Checkin { get; set; }

    public virtual DbSet<Checkin_Staff> Checkin_Staff { get; set; }

    public virtual DbSet<Checkin_Transaction> Checkin_Transaction { get; set; }

    public virtual DbSet<Client> Client { get; set; }

    /// <summary>
    /// Client1 is a separate CLR type from Client. Queries, tracking and default table naming apply
    /// to each one on its own, just as for Cards and Cards1.
    /// </summary>
    public virtual DbSet<Client1> Client1 { get; set; }

    public virtual DbSet<ClientAccount> ClientAccount { get; set; }

    public virtual DbSet<ClientAccountHistory> ClientAccountHistory { get; set; }

    public virtual DbSet<ClientCommission> ClientCommission { get; set; }

    /// <summary>
    /// ClientCommission, ClientCommission1, Client_Commission and Client_Commission1 are four
    /// distinct types. Choose the set by the type you need, because a query on one never returns
    /// instances of another.
    /// </summary>
    public virtual DbSet<ClientCommission1> ClientCommission1 { get; set; }

    public virtual DbSet<ClientGroup> ClientGroup { get; set; }

    public virtual DbSet<ClientGroupHistory> ClientGroupHistory { get; set; }

    public virtual DbSet<ClientHistory> ClientHistory { get; set; }

    public virtual DbSet<ClientHistory1> ClientHistory1 { get; set; }

    public virtual DbSet<ClientNotification> ClientNotification { get; set; }

    public virtual DbSet<ClientNotificationSend> ClientNotificationSend { get; set; }

    public virtual DbSet<Client_CateringPoint> Client_CateringPoint { get; set; }

    public virtual DbSet<Client_Commission> Client_Commission { get; set; }

    public virtual DbSet<Client_Commission1> Client_Commission1 { get; set; }

    public virtual DbSet<Client_CommissionRule> Client_CommissionRule { get; set; }

    public virtual DbSet<Client_DeliveryPoint> Client_DeliveryPoint { get; set; }

    public virtual DbSet<Client_DeliveryPoint_History> Client_DeliveryPoint_History { get; set; }

    public virtual DbSet<Compensation> Compensation { get; set; }

    public virtual DbSet<ContactPerson> ContactPerson { get; set; }

    public virtual DbSet<Contract> Contract { get; set; }

    public virtual DbSet<DayOffCalendar> DayOffCalendar { get; set; }

    public virtual DbSet<DayOffCalendarUpdated> DayOffCalendarUpdated { get; set; }

    public virtual DbSet<DeliveryAddress> DeliveryAddress { get; set; }

    public virtual DbSet<DeliveryAddress_DeliveryPoint> DeliveryAddress_DeliveryPoint { get; set; }

    public virtual DbSet<DeliveryMenu> DeliveryMenu { get; set; }

    public virtual DbSet<DeliveryMenuContent> DeliveryMenuContent { get; set; }

    public virtual DbSet<Device> Device { get; set; }

    public virtual DbSet<Device1> Device1 { get; set; }

    public virtual DbSet<DeviceEvent> DeviceEvent { get; set; }

    public virtual DbSet<DeviceLog> DeviceLog { get; set; }

    public virtual DbSet<DeviceReport> DeviceReport { get; set; }

    public virtual DbSet<DeviceRequest> DeviceRequest { get; set; }

    public virtual DbSet<DeviceUpdate> DeviceUpdate { get; set; }

    public virtual DbSet<DicAddress> DicAddress { get; set; }

    public virtual DbSet<DicAlfaRequestType> DicAlfaRequestType { get; set; }

    public virtual DbSet<DicBankActionCode> DicBankActionCode { get; set; }

    public virtual DbSet<DicCateringPointStatus> DicCateringPointStatus { get; set; }

    public virtual DbSet<DicCateringPointType> DicCateringPointType { get; set; }

    public virtual DbSet<DicChargeRule> DicChargeRule { get; set; }

    public virtual DbSet<DicCity> DicCity { get; set; }

    public virtual DbSet<DicTaxType> DicTaxType { get; set; }

    public virtual DbSet<DicCityArea> DicCityArea { get; set; }

    public virtual DbSet<DicCityMetro> DicCityMetro { get; set; }

    public virtual DbSet<DicClientType> DicClientType { get; set; }

    public virtual DbSet<DicCuisine> DicCuisine { get; set; }

    public virtual DbSet<DicDishesCategory> DicDishesCategory { get; set; }

    public virtual DbSet<DicDishesCategory_Schedule> DicDishesCategory_Schedule { get; set; }

    public virtual DbSet<DicNotification> DicNotification { get; set; }

    public virtual DbSet<DicNotificationContentType> DicNotificationContentType { get; set; }

    public virtual DbSet<DicNotificationDeliveryRuleType> DicNotificationDeliveryRuleType { get; set; }

    public virtual DbSet<DicNotificationDeliveryType> DicNotificationDeliveryType { get; set; }

    public virtual DbSet<DicNotificationStatus> DicNotificationStatus { get; set; }

    public virtual DbSet<DicOrderStaffStatus> DicOrderStaffStatus { get; set; }

    public virtual DbSet<DicOrderType> DicOrderType { get; set; }

    public virtual DbSet<DicOrganizationType> DicOrganizationType { get; set; }

    public virtual DbSet<DicPaymentOrderType> DicPaymentOrderType { get; set; }

    public virtual DbSet<DicProductType> DicProductType { get; set; }

    public virtual DbSet<DicRequestStatus> DicRequestStatus { get; set; }

    public virtual DbSet<DicSpecialOfferType> DicSpecialOfferType { get; set; }

    public virtual DbSet<DishComposingRule> DishComposingRule { get; set; }

    public virtual DbSet<DishComposingRule_Component> DishComposingRule_Component { get; set; }

    public virtual DbSet<Dish_Component> Dish_Component { get; set; }

    public virtual DbSet<Dish_DishComposingRule> Dish_DishComposingRule { get; set; }

    public virtual DbSet<Dispute> Dispute { get; set; }

    public virtual DbSet<FAQCategory> FAQCategory { get; set; }

    public virtual DbSet<FAQImage> FAQImage { get; set; }

    public virtual DbSet<FAQItem> FAQItem { get; set; }

    public virtual DbSet<FAQItemAccessibleArea> FAQItemAccessibleArea { get; set; }

    public virtual DbSet<FAQItemRole> FAQItemRole { get; set; }

    public virtual DbSet<FileStore> FileStore { get; set; }

    public virtual DbSet<GeoRegion> GeoRegion { get; set; }

    /// <summary>
    /// Here the property name and the type name differ. The set yields
    /// GetCateringPointRating_Result instances, and by convention the default table name comes from
    /// the property, GetCateringPointRating, not from the type. Like every entity type, it must
    /// have a key or be configured as keyless before EF Core can build the model, or model building
    /// throws.
    /// </summary>
    public virtual DbSet<GetCateringPointRating_Result> GetCateringPointRating { get; set; }

    /// <summary>
    /// A second set over the GeoRegion type, which the GeoRegion property also exposes. Both are
    /// DbSet&lt;GeoRegion&gt; for the same entity type, so queries through either return GeoRegion
    /// instances and share one mapping and one change tracker. An entity added through this
    /// property is saved exactly as if it had been added through GeoRegion.
    /// </summary>
    public virtual DbSet<GeoRegion> GetGeoRegionByPoint { get; set; }

    public virtual DbSet<ImageStore> ImageStore { get; set; }

    public virtual DbSet<Images> Images { get; set; }

    public virtual DbSet<JobSettings> JobSettings { get; set; }

    public virtual DbSet<Job_MenuClient> Job_MenuClient { get; set; }

    public virtual DbSet<LoyaltyBlock> LoyaltyBlock { get; set; }

    public virtual DbSet<LoyaltyRules> LoyaltyRules { get; set; }

    public virtual DbSet<MenuClient> MenuClient { get; set; }

    public virtual DbSet<MenuClientDishes> MenuClientDishes { get; set; }

    public virtual DbSet<MenuClientDishes_Image> MenuClientDishes_Image { get; set; }

    public virtual DbSet<MenuClient_DisabledDishesHistory> MenuClient_DisabledDishesHistory { get; set; }

    public virtual DbSet<MenuClient_MenuClientDishes> MenuClient_MenuClientDishes { get; set; }

    public virtual DbSet<MenuClientFilling> MenuClientFilling { get; set; }

    public virtual DbSet<Message> Message { get; set; }

    public virtual DbSet<Message_Attachment> Message_Attachment { get; set; }

    public virtual DbSet<MessengerNotificationSend> MessengerNotificationSend { get; set; }

    public virtual DbSet<MessengerNotificationSend_Attachment> MessengerNotificationSend_Attachment { get; set; }

    public virtual DbSet<MessengerNotificationSetting> MessengerNotificationSetting { get; set; }

    public virtual DbSet<News> News { get; set; }

    public virtual DbSet<Notification> Notification { get; set; }

    public virtual DbSet<NotificationDeliveryRule> NotificationDeliveryRule { get; set; }

    public virtual DbSet<NotificationDetail> NotificationDetail { get; set; }

    public virtual DbSet<NotificationTemplate> NotificationTemplate { get; set; }

    public virtual DbSet<Notification_NotificationDeliveryType> Notification_NotificationDeliveryType { get; set; }

    public virtual DbSet<OrderStaff> OrderStaff { get; set; }

    public virtual DbSet<OrderStaffMenu> OrderStaffMenu { get; set; }

    public virtual DbSet<OrderStaffStatusHistory> OrderStaffStatusHistory { get; set; }

    public virtual DbSet<OrderStaffTransactionHistory> OrderStaffTransactionHistory { get; set; }

    public virtual DbSet<OrderStaff_AimylogicReminder> OrderStaff_AimylogicReminder { get; set; }

    public virtual DbSet<OrderStaff_Comment> OrderStaff_Comment { get; set; }

    public virtual DbSet<OrderStaff_Dispute> OrderStaff_Dispute { get; set; }

    public virtual DbSet<OrderStaff_LineCookTransaction> OrderStaff_LineCookTransaction { get; set; }

    public virtual DbSet<Payment> Payment { get; set; }

    public virtual DbSet<PaymentOrder> PaymentOrder { get; set; }

    public virtual DbSet<PaymentRelation> PaymentRelation { get; set; }

    public virtual DbSet<RawLog> RawLog { get; set; }

    public virtual DbSet<Refill> Refill { get; set; }

    public virtual DbSet<Report> Report { get; set; }

    public virtual DbSet<Report1> Report1 { get; set; }

    public virtual DbSet<ReportingPeriod> ReportingPeriod { get; set; }

    public virtual DbSet<ReportActFileQueue> ReportActFileQueue { get; set; }

    public virtual DbSet<RestaurantRequest> RestaurantRequest { get; set; }

    public virtual DbSet<Role> Role { get; set; }

    public virtual DbSet<Scoring> Scoring { get; set; }

    public virtual DbSet<Setting> Setting { get; set; }

    public virtual DbSet<SettingValues> SettingValues { get; set; }

    public virtual DbSet<ShippingSettings> ShippingSettings { get; set; }

    /// <summary>
    /// The property name is plural while the entity type is singular. The convention table name
    /// follows the property, so it is ShippingSumOrderCorrelations unless configured otherwise.
    /// </summary>
    public virtual DbSet<ShippingSumOrderCorrelation> ShippingSumOrderCorrelations { get; set; }

    public virtual DbSet<Sms> Sms { get; set; }

    public virtual DbSet<Staff> Staff { get; set; }

    public virtual DbSet<StaffAccount> StaffAccount { get; set; }

    public virtual DbSet<StaffAccountHistory> StaffAccountHistory { get; set; }

    public virtual DbSet<StaffAddressHistory> StaffAddressHistory { get; set; }

    public virtual DbSet<StaffAddressStatistics> StaffAddressStatistics { get; set; }

    public virtual DbSet<StaffAddressStatisticsLog> StaffAddressStatisticsLog { get; set; }

    public virtual DbSet<StaffCompensationHistory> StaffCompensationHistory { get; set; }

    public virtual DbSet<StaffHistory> StaffHistory { get; set; }

    public virtual DbSet<Staff_ActualBalance> Staff_ActualBalance { get; set; }

    public virtual DbSet<Staff_Address> Staff_Address { get; set; }

    public virtual DbSet<Staff_Balance> Staff_Balance { get; set; }

    public virtual DbSet<Staff_FutureSetting> Staff_FutureSetting { get; set; }

    public virtual DbSet<Staff_Phone> Staff_Phone { get; set; }

    public virtual DbSet<Staff_Registration_Code> Staff_Registration_Code { get; set; }

    /// <summary>
    /// Sets that share a prefix, such as the Staff_ group from Staff_ActualBalance down to here,
    /// are still independent entity types. Any relationship between them comes from the key and
    /// navigation properties on the entity classes or from explicit configuration, not from naming
    /// or order. A type already in the model can also be reached with Set&lt;T&gt;() without a
    /// property here.
    /// </summary>
    public virtual DbSet<Staff_TransactionSum> Staff_TransactionSum { get; set; }
}
