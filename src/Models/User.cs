/*
 * Represents an account with login data, audit stamps, feature and onboarding flags, an optional
 * link to a staff member, and inverse collections for entity types that refer back to a user.
 * Several target types appear two or three times, once for each kind of reference the other side
 * holds, such as creator, updater, deleter or manager. The user also refers to other users through
 * CreatedByUserId and UpdatedBy. The constructor fills every collection, so none is null on a new
 * instance.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models
{
    public partial class User
    {
        /// <summary>
        /// Each collection property gets its own empty HashSet here. A collection property added to
        /// the class but not listed here would start as null. A HashSet ignores a second add of an
        /// element equal to one it already holds.
        /// </summary>
        public User()
        {
            AlfaOrders = new HashSet<AlfaOrders>();
            AllowedCateringPointClientCreatedByNavigations = new HashSet<AllowedCateringPointClient>();
            AllowedCateringPointClientDeletedByNavigations = new HashSet<AllowedCateringPointClient>();
            Cards = new HashSet<Cards>();
            CardsHistories = new HashSet<CardsHistory>();
            CateringPoint_SpecialOffers = new HashSet<CateringPoint_SpecialOffers>();
            CateringPoints = new HashSet<CateringPoint>();
            ClientAccountHistories = new HashSet<ClientAccountHistory>();
            ClientCreatedByNavigations = new HashSet<Client>();
            ClientHistoryCreatedByNavigations = new HashSet<ClientHistory>();
            ClientHistoryUpdatedByNavigations = new HashSet<ClientHistory>();
            ClientManagerNavigations = new HashSet<Client>();
            ClientUpdatedByNavigations = new HashSet<Client>();
            DeliveryMenuContentCreatedByNavigations = new HashSet<DeliveryMenuContent>();
            DeliveryMenuContentUpdatedByNavigations = new HashSet<DeliveryMenuContent>();
            DeliveryMenuCreatedByNavigations = new HashSet<DeliveryMenu>();
            DeliveryMenuUpdatedByNavigations = new HashSet<DeliveryMenu>();
            DeviceUpdates = new HashSet<DeviceUpdate>();
            DisputeClosedByNavigations = new HashSet<Dispute>();
            DisputeOpenedByNavigations = new HashSet<Dispute>();
            FAQItemCreatedByNavigations = new HashSet<FAQItem>();
            FAQItemUpdatedByNavigations = new HashSet<FAQItem>();
            Images = new HashSet<Images>();
            InverseCreatedByUser = new HashSet<User>();
            InverseUpdatedByNavigation = new HashSet<User>();
            LoyaltyRulesCreatedByNavigations = new HashSet<LoyaltyRules>();
            LoyaltyRulesUpdatedByNavigations = new HashSet<LoyaltyRules>();
            MenuClient_DisabledDishesHistory = new HashSet<MenuClient_DisabledDishesHistory>();
            MenuClients = new HashSet<MenuClient>();
            MessageCreatedByNavigations = new HashSet<Message>();
            MessageUpdatedByNavigations = new HashSet<Message>();
            NewsCreatedByNavigations = new HashSet<News>();
            NewsUpdatedByNavigations = new HashSet<News>();
            NotificationDetails = new HashSet<NotificationDetail>();
            Notifications = new HashSet<Notification>();
            OrderStaffMenus = new HashSet<OrderStaffMenu>();
            OrderStaffStatusHistories = new HashSet<OrderStaffStatusHistory>();
            OrderStaff_LineCookTransaction = new HashSet<OrderStaff_LineCookTransaction>();
            OrderStaffs = new HashSet<OrderStaff>();
            PaymentOrderCreatedByNavigations = new HashSet<PaymentOrder>();
            PaymentOrderUpdatedByNavigations = new HashSet<PaymentOrder>();
            Refills = new HashSet<Refill>();
            RestaurantRequests = new HashSet<RestaurantRequest>();
            StaffHistories = new HashSet<StaffHistory>();
            Staff_FutureSetting = new HashSet<Staff_FutureSetting>();
            Staff_Vacation = new HashSet<Staff_Vacation>();
            Staffs = new HashSet<Staff>();
            SupportMessageCreatedByNavigations = new HashSet<SupportMessage>();
            SupportMessageUpdatedByNavigations = new HashSet<SupportMessage>();
            Transactions = new HashSet<Transaction>();
            TransactionsBase = new HashSet<TransactionBase>();
            UserActivityLogs = new HashSet<UserActivityLog>();
            UserHistoryCreatedByUsers = new HashSet<UserHistory>();
            UserHistoryUpdatedByNavigations = new HashSet<UserHistory>();
            UserHistoryUsers = new HashSet<UserHistory>();
            User_AccessibleArea = new HashSet<User_AccessibleArea>();
            User_CateringPoint = new HashSet<User_CateringPoint>();
            User_Client = new HashSet<User_Client>();
            User_Report = new HashSet<User_Report>();
            User_Role = new HashSet<User_Role>();
            User_RefreshToken = new HashSet<User_RefreshToken>();
            User_ReplacedOldJwtToken = new HashSet<User_ReplacedOldJwtToken>();
            UserPersonalArea_Rating = new HashSet<UserPersonalArea_Rating>();
            VendingDevice_Menu = new HashSet<VendingDevice_Menu>();
            VendingDevices = new HashSet<VendingDevice>();
            YandexPayments = new HashSet<YandexPayment>();
            UserPushTokens = new HashSet<UserPushToken>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Password and NewPassword are plain strings, and this class neither transforms nor checks
        /// them. UserHistory has columns with the same names, so a change in what these hold
        /// affects how history rows should be read.
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// ResetPasswordKey is nullable and sits beside IsPasswordResetDisabled. The class itself
        /// enforces no rule between the two.
        /// </summary>
        public Guid? ResetPasswordKey { get; set; }
        public string NewPassword { get; set; }
        public string UrlReferer { get; set; }
        /// <summary>
        /// RowCreateDateTime and RowUpdateDateTime have no Utc suffix, unlike LastActivityDateUtc
        /// and LastMobileActivityDateUtc, and nothing in this class converts between time zones.
        /// </summary>
        public DateTime RowCreateDateTime { get; set; }
        public DateTime? RowUpdateDateTime { get; set; }
        /// <summary>
        /// InviteCode and UrlReferer are free strings with no length or format check in this class.
        /// </summary>
        public string InviteCode { get; set; }
        /// <summary>
        /// StaffId is optional; when it is set, Staff is the linked staff record.
        /// </summary>
        public int? StaffId { get; set; }
        /// <summary>
        /// Deletion is an IsDeleted flag here, not removal of the object or its collections.
        /// </summary>
        public bool IsDeleted { get; set; }
        public DateTime? LastActivityDateUtc { get; set; }
        /// <summary>
        /// CreatedByUserId and UpdatedBy point at other User rows. CreatedByUser and
        /// UpdatedByNavigation are those users.
        /// </summary>
        public int? CreatedByUserId { get; set; }
        public DateTime? LastMobileActivityDateUtc { get; set; }
        /// <summary>
        /// IsUserAgreementAccepted and the other boolean flags below default to false on a new
        /// instance. So a newly built user has not accepted the agreement, has seen neither
        /// onboarding, has logging off, and has no allowance switched on.
        /// </summary>
        public bool IsUserAgreementAccepted { get; set; }
        public bool IsPasswordResetDisabled { get; set; }
        public int? UpdatedBy { get; set; }
        public bool IsStaffFutureSettingsAllowed { get; set; }
        /// <summary>
        /// LogoId is an optional Guid, and no navigation property in this class resolves it.
        /// </summary>
        public Guid? LogoId { get; set; }
        public bool IsTransactionDivisionAllowed { get; set; }
        /// <summary>
        /// TokenNewApi is a raw byte array that may be null; this class neither generates nor
        /// validates it.
        /// </summary>
        public byte[] TokenNewApi { get; set; }
        /// <summary>
        /// NewUserId is a non-nullable Guid, separate from the int Id, and nothing in this class
        /// assigns it a value.
        /// </summary>
        public Guid NewUserId { get; set; }
        public bool HasSeenOnBoarding { get; set; }
        public bool IsNewUser { get; set; }
        public bool HasSeenMobileOnBoarding { get; set; }
        public string Avatar { get; set; }
        public bool LogEnable { get; set; }

        public virtual User CreatedByUser { get; set; }
        public virtual Staff Staff { get; set; }
        public virtual User UpdatedByNavigation { get; set; }
        public virtual ICollection<AlfaOrders> AlfaOrders { get; set; }
        /// <summary>
        /// When one type appears in more than one collection, as here, each collection is a
        /// separate set, so an item added to one does not show up in the other.
        /// </summary>
        public virtual ICollection<AllowedCateringPointClient> AllowedCateringPointClientCreatedByNavigations { get; set; }
        public virtual ICollection<AllowedCateringPointClient> AllowedCateringPointClientDeletedByNavigations { get; set; }
        public virtual ICollection<Cards> Cards { get; set; }
        public virtual ICollection<CardsHistory> CardsHistories { get; set; }
        public virtual ICollection<CateringPoint_SpecialOffers> CateringPoint_SpecialOffers { get; set; }
        public virtual ICollection<CateringPoint> CateringPoints { get; set; }
        public virtual ICollection<ClientAccountHistory> ClientAccountHistories { get; set; }
        /// <summary>
        /// There are three Client collections (created, manager and updated), and the same Client
        /// object may sit in more than one of them.
        /// </summary>
        public virtual ICollection<Client> ClientCreatedByNavigations { get; set; }
        public virtual ICollection<ClientHistory> ClientHistoryCreatedByNavigations { get; set; }
        public virtual ICollection<ClientHistory> ClientHistoryUpdatedByNavigations { get; set; }
        public virtual ICollection<Client> ClientManagerNavigations { get; set; }
        public virtual ICollection<Client> ClientUpdatedByNavigations { get; set; }
        public virtual ICollection<DeliveryMenuContent> DeliveryMenuContentCreatedByNavigations { get; set; }
        public virtual ICollection<DeliveryMenuContent> DeliveryMenuContentUpdatedByNavigations { get; set; }
        public virtual ICollection<DeliveryMenu> DeliveryMenuCreatedByNavigations { get; set; }
        public virtual ICollection<DeliveryMenu> DeliveryMenuUpdatedByNavigations { get; set; }
        public virtual ICollection<DeviceUpdate> DeviceUpdates { get; set; }
        public virtual ICollection<Dispute> DisputeClosedByNavigations { get; set; }
        public virtual ICollection<Dispute> DisputeOpenedByNavigations { get; set; }
        public virtual ICollection<FAQItem> FAQItemCreatedByNavigations { get; set; }
        public virtual ICollection<FAQItem> FAQItemUpdatedByNavigations { get; set; }
        public virtual ICollection<Images> Images { get; set; }
        /// <summary>
        /// These hold users whose CreatedByUser or UpdatedByNavigation reference is this user, the
        /// reverse side of the two self-references above.
        /// </summary>
        public virtual ICollection<User> InverseCreatedByUser { get; set; }
        public virtual ICollection<User> InverseUpdatedByNavigation { get; set; }
        public virtual ICollection<LoyaltyRules> LoyaltyRulesCreatedByNavigations { get; set; }
        public virtual ICollection<LoyaltyRules> LoyaltyRulesUpdatedByNavigations { get; set; }
        public virtual ICollection<MenuClient_DisabledDishesHistory> MenuClient_DisabledDishesHistory { get; set; }
        public virtual ICollection<MenuClient> MenuClients { get; set; }
        public virtual ICollection<Message> MessageCreatedByNavigations { get; set; }
        public virtual ICollection<Message> MessageUpdatedByNavigations { get; set; }
        public virtual ICollection<News> NewsCreatedByNavigations { get; set; }
        public virtual ICollection<News> NewsUpdatedByNavigations { get; set; }
        public virtual ICollection<NotificationDetail> NotificationDetails { get; set; }
        public virtual ICollection<Notification> Notifications { get; set; }
        public virtual ICollection<OrderStaffMenu> OrderStaffMenus { get; set; }
        public virtual ICollection<OrderStaffStatusHistory> OrderStaffStatusHistories { get; set; }
        public virtual ICollection<OrderStaff_LineCookTransaction> OrderStaff_LineCookTransaction { get; set; }
        public virtual ICollection<OrderStaff> OrderStaffs { get; set; }
        public virtual ICollection<PaymentOrder> PaymentOrderCreatedByNavigations { get; set; }
        public virtual ICollection<PaymentOrder> PaymentOrderUpdatedByNavigations { get; set; }
        public virtual ICollection<Refill> Refills { get; set; }
        public virtual ICollection<RestaurantRequest> RestaurantRequests { get; set; }
        public virtual ICollection<StaffHistory> StaffHistories { get; set; }
        public virtual ICollection<Staff_FutureSetting> Staff_FutureSetting { get; set; }
        public virtual ICollection<Staff_Vacation> Staff_Vacation { get; set; }
        public virtual ICollection<Staff> Staffs { get; set; }
        public virtual ICollection<SupportMessage> SupportMessageCreatedByNavigations { get; set; }
        public virtual ICollection<SupportMessage> SupportMessageUpdatedByNavigations { get; set; }
        /// <summary>
        /// The Transaction and TransactionBase types each have one User reference,
        /// CreatedByNavigation, keyed by CreatedBy. So these two collections line up with the
        /// transactions that name this user as creator.
        /// </summary>
        public virtual ICollection<Transaction> Transactions { get; set; }
        public virtual ICollection<TransactionBase> TransactionsBase { get; set; }
        public virtual ICollection<UserActivityLog> UserActivityLogs { get; set; }
        /// <summary>
        /// The three UserHistory collections line up with UserHistory's CreatedByUser,
        /// UpdatedByNavigation and User references: history rows this user created, rows this user
        /// updated, and rows about this user.
        /// </summary>
        public virtual ICollection<UserHistory> UserHistoryCreatedByUsers { get; set; }
        public virtual ICollection<UserHistory> UserHistoryUpdatedByNavigations { get; set; }
        public virtual ICollection<UserHistory> UserHistoryUsers { get; set; }
        public virtual ICollection<User_AccessibleArea> User_AccessibleArea { get; set; }
        public virtual ICollection<User_CateringPoint> User_CateringPoint { get; set; }
        public virtual ICollection<User_Client> User_Client { get; set; }
        public virtual ICollection<User_Report> User_Report { get; set; }
        public virtual ICollection<User_Role> User_Role { get; set; }
        public virtual ICollection<User_RefreshToken> User_RefreshToken { get; set; }
        public virtual ICollection<User_ReplacedOldJwtToken> User_ReplacedOldJwtToken { get; set; }
        public virtual ICollection<UserPersonalArea_Rating> UserPersonalArea_Rating { get; set; }
        public virtual ICollection<VendingDevice_Menu> VendingDevice_Menu { get; set; }
        public virtual ICollection<VendingDevice> VendingDevices { get; set; }
        public virtual ICollection<YandexPayment> YandexPayments { get; set; }
        /// <summary>
        /// This is the reverse side of UserPushToken.User, and one user can hold several device
        /// tokens.
        /// </summary>
        public virtual ICollection<UserPushToken> UserPushTokens { get; set; }
    }
}
