/*
 * Model of a staff member of a client, holding limits, charge and compensation settings and
 * navigation to many related rows, with computed members built on top of them. The constructor
 * fills every collection with an empty set, and the LINQ queries in BindingStaffCard,
 * ChargeRuleEnum and GetProducts rely on that for new instances. FullName and GetStaffFullName
 * build a display name, while AllowToBindCard and ChargeRuleEnum combine this staff member's flags
 * with the client's. ToLocal, ToUtc and both product lists read through the Client navigation,
 * which must be loaded before they are called. GetProducts and GetProducts_V3 differ only in the
 * card check and share SetCommonProducts for the rest.
 */
using telmeRex.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable disable

namespace telmeRex.MSSQL.Models
{
    public partial class Staff
    {
        /// <summary>
        /// Every collection starts empty rather than null, so Any and FirstOrDefault below work on
        /// a freshly created instance.
        /// </summary>
        public Staff()
        {
            this.AlfaOrders = new HashSet<AlfaOrders>();
            BindingCards = new HashSet<BindingCard>();
            CardMasks = new HashSet<CardMask>();
            this.Cards = new HashSet<Cards>();
            CardsHistories = new HashSet<CardsHistory>();
            this.CateringPoint_Rating = new HashSet<CateringPoint_Rating>();
            this.Checkin_Staff = new HashSet<Checkin_Staff>();
            ClientNotificationSends = new HashSet<ClientNotificationSend>();
            Clients = new HashSet<Client>();
            OrderStaffs = new HashSet<OrderStaff>();
            PaymentOrders = new HashSet<PaymentOrder>();
            Refills = new HashSet<Refill>();
            Scorings = new HashSet<Scoring>();
            this.Sms = new HashSet<Sms>();
            StaffAccountHistories = new HashSet<StaffAccountHistory>();
            StaffAddressHistories = new HashSet<StaffAddressHistory>();
            StaffCompensationHistories = new HashSet<StaffCompensationHistory>();
            StaffHistories = new HashSet<StaffHistory>();
            this.Staff_Address = new HashSet<Staff_Address>();
            this.Staff_FutureSetting = new HashSet<Staff_FutureSetting>();
            this.Staff_Phone = new HashSet<Staff_Phone>();
            this.Staff_Registration_Code = new HashSet<Staff_Registration_Code>();
            this.Staff_Vacation = new HashSet<Staff_Vacation>();
            this.Transactions = new HashSet<Transaction>();
            TransactionsBase = new HashSet<TransactionBase>();
            UncommittedTransactions = new HashSet<UncommittedTransaction>();
            UnsubscribedNotifications = new HashSet<UnsubscribedNotification>();
            UserHistories = new HashSet<UserHistory>();
            Users = new HashSet<User>();
            YandexPayments = new HashSet<YandexPayment>();
        }

        public int Id { get; set; }
        public int ClientId { get; set; }
        public decimal MaxBalance { get; set; }
        public decimal? FizikLimit { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public bool IsDeleted { get; set; }
        public short ChargeRuleId { get; set; }
        public new bool СhargeOnWeekends { get; set; }
        public DateTime DateUpdatedUtc { get; set; }
        public string Email { get; set; }
        public string ClientStaffId { get; set; }
        public int TimeLimitFrom { get; set; }
        public int TimeLimitTo { get; set; }
        public decimal Compensation { get; set; }
        public short CompensationRuleId { get; set; }
        public bool CompensationOnWeekends { get; set; }
        public DateTime CreatedDateUtc { get; set; }
        public bool IsNotify { get; set; }
        public bool? IsAllowToBeFizik { get; set; }
        public TimeSpan? CompensationTimeStart { get; set; }
        public TimeSpan? CompensationTimeEnd { get; set; }
        public bool? IsCompensationTimeLimit { get; set; }
        public string Phone { get; set; }
        public bool IsFizik { get; set; }
        public bool IsFizikBlocked { get; set; }
        public int? DeliveryAddressId { get; set; }
        public int UpdatedBy { get; set; }
        public short CompensationType { get; set; }
        public decimal? DailyCompensation { get; set; }
        public decimal AccumulatedCompensationSum { get; set; }
        public bool IsCompensationAccumulated { get; set; }
        public string HomeAddress { get; set; }
        public DateTime? Birthday { get; set; }
        public bool CalculateForWeekends { get; set; }
        public DateTime? AccumulatedCompensationStartDateUtc { get; set; }
        public bool IsNewFizikLimit { get; set; }
        public short? WorkDaysCount { get; set; }
        public DateTime? AccumulatedCompensationChangedUtc { get; set; }
        public string VacationComment { get; set; }
        public bool IsOnVacation { get; set; }
        public string CityName { get; set; }
        public bool IsMultiCompensation { get; set; }

        public virtual DicChargeRule ChargeRule { get; set; }
        public virtual Client Client { get; set; }
        public virtual DicChargeRule CompensationRule { get; set; }
        public virtual DeliveryAddress DeliveryAddress { get; set; }
        public virtual User UpdatedByNavigation { get; set; }
        public virtual StaffAccount StaffAccount { get; set; }
        public virtual Staff_ActualBalance Staff_ActualBalance { get; set; }
        public virtual Staff_Balance Staff_Balance { get; set; }
        public virtual Staff_TransactionSum Staff_TransactionSum { get; set; }
        public virtual ICollection<AlfaOrders> AlfaOrders { get; set; }
        public virtual ICollection<BindingCard> BindingCards { get; set; }
        public virtual ICollection<CardMask> CardMasks { get; set; }
        public virtual ICollection<Cards> Cards { get; set; }
        public virtual ICollection<CardsHistory> CardsHistories { get; set; }
        public virtual ICollection<CateringPoint_Rating> CateringPoint_Rating { get; set; }
        public virtual ICollection<Checkin_Staff> Checkin_Staff { get; set; }
        public virtual ICollection<ClientNotificationSend> ClientNotificationSends { get; set; }
        public virtual ICollection<Client> Clients { get; set; }
        public virtual ICollection<OrderStaff> OrderStaffs { get; set; }
        public virtual ICollection<PaymentOrder> PaymentOrders { get; set; }
        public virtual ICollection<Refill> Refills { get; set; }
        public virtual ICollection<Scoring> Scorings { get; set; }
        public virtual ICollection<Sms> Sms { get; set; }
        public virtual ICollection<StaffAccountHistory> StaffAccountHistories { get; set; }
        public virtual ICollection<StaffAddressHistory> StaffAddressHistories { get; set; }
        public virtual ICollection<StaffCompensationHistory> StaffCompensationHistories { get; set; }
        public virtual ICollection<StaffHistory> StaffHistories { get; set; }
        public virtual ICollection<Staff_Address> Staff_Address { get; set; }
        public virtual ICollection<Staff_FutureSetting> Staff_FutureSetting { get; set; }
        public virtual ICollection<Staff_Phone> Staff_Phone { get; set; }
        public virtual ICollection<Staff_Registration_Code> Staff_Registration_Code { get; set; }
        public virtual ICollection<Staff_Vacation> Staff_Vacation { get; set; }
        public virtual ICollection<Transaction> Transactions { get; set; }
        public virtual ICollection<TransactionBase> TransactionsBase { get; set; }
        public virtual ICollection<UncommittedTransaction> UncommittedTransactions { get; set; }
        public virtual ICollection<UnsubscribedNotification> UnsubscribedNotifications { get; set; }
        public virtual ICollection<UserHistory> UserHistories { get; set; }
        public virtual ICollection<User> Users { get; set; }
        public virtual ICollection<YandexPayment> YandexPayments { get; set; }
        /// <summary>
        /// Returned by GetStaffFullName when all name parts are empty or whitespace and no deleted
        /// marker is requested.
        /// </summary>
        public const string NoName = "<нет имени>";
        /// <summary>
        /// Puts SecondName first, then FirstName and ThirdName. It never adds the deleted marker,
        /// even when IsDeleted is true, because it passes no isDeleted argument.
        /// </summary>
        public string FullName
        {
            get
            {
                return GetStaffFullName(SecondName, FirstName, ThirdName);
            }
        }
        /// <summary>
        /// Joins the three parts and the optional marker with single spaces and trims the ends;
        /// null parts become empty. Inner gaps are not collapsed: (A, null, C) gives "A  C" with
        /// two spaces, while (null, B, C) gives "B C". With every part empty and isDeleted true,
        /// the result is the marker alone, not NoName.
        /// </summary>
        public static string GetStaffFullName(string sName, string fName, string tName, bool isDeleted = false)
        {
            // The marker slot is always interpolated, so without the marker the string ends in a
            // space, which Trim removes.
            var name = $"{sName} {fName} {tName} {(isDeleted ? "(Удален)" : "")}".Trim();
            if (!string.IsNullOrEmpty(name.Trim()))
            {
                return name.Trim();
            }

            return NoName;
        }
        /// <summary>
        /// True when either Client.IsFizikAllow or this staff member's IsAllowToBeFizik is true. A
        /// null Client or a null flag counts as false, so with nothing set the answer is false.
        /// </summary>
        public bool AllowToBindCard
        {
            get
            {
                return (Client?.IsFizikAllow ?? false) || (IsAllowToBeFizik ?? false);
            }
        }

        /// <summary>
        /// Returns the first binding card that is neither flagged IsDeleted nor has a
        /// DateDeletedUtc, or null when there is none. If several qualify, the one returned follows
        /// the collection's enumeration order.
        /// </summary>
        public BindingCard BindingStaffCard
        {
            get
            {
                return BindingCards.FirstOrDefault(b => !b.IsDeleted && !b.DateDeletedUtc.HasValue);
            }
        }
        /// <summary>
        /// Returns ChargeRuleId cast to ChargeRule only when all five conditions hold: IsFizik, a
        /// FizikLimit value, at least one binding card without DateDeletedUtc, IsFizikBlocked false
        /// and IsNewFizikLimit false. If any one fails, the result is ChargeRule.Disable. For
        /// example, IsFizik true, FizikLimit 500 and one live card still give Disable when
        /// IsNewFizikLimit is true. The card test here checks only DateDeletedUtc, not the
        /// IsDeleted flag that BindingStaffCard also checks.
        /// </summary>
        public ChargeRule ChargeRuleEnum
        {
            get
            {
                if (IsFizik && FizikLimit.HasValue && BindingCards.Any(bc => !bc.DateDeletedUtc.HasValue) && !IsFizikBlocked && !IsNewFizikLimit)
                {
                    // The enum cast does not check that ChargeRuleId is a defined ChargeRule
                    // member; any short value passes through.
                    return (ChargeRule)ChargeRuleId;
                }

                return telmeRex.Utils.ChargeRule.Disable;
            }
        }
        /// <summary>
        /// Conversion is delegated to the city of this staff member's client, so Client must be
        /// loaded or the call throws NullReferenceException.
        /// </summary>
        public DateTime ToLocal(DateTime dateTimeUtc)
        {
            return Client.City.ToLocal(dateTimeUtc);
        }
        /// <summary>
        /// Inverse of ToLocal, resolved through the same client city.
        /// </summary>
        public DateTime ToUtc(DateTime dateTimeLocal)
        {
            return Client.City.ToUtc(dateTimeLocal);
        }
        /// <summary>
        /// Lists product codes as shorts. Card comes first, but only when the client allows cards
        /// and this staff member has at least one card not flagged deleted. The client-level
        /// products from SetCommonProducts follow. The method is virtual, so a subclass can replace
        /// the list.
        /// </summary>
        public virtual IEnumerable<short> GetProducts()
        {
            var products = new List<short>();
            if (Client.IsCardTelmeRexAllow)
            {
                if (Cards.Any(c => !c.IsDeleted))
                { 
                    products.Add((short)Shared.Enums.Client.Products.Card);
                }
            }

            SetCommonProducts(products);

            return products;

        }

        /// <summary>
        /// Same as GetProducts, except that Card depends only on Client.IsCardTelmeRexAllow, so it
        /// is listed even for a staff member with no cards. For example, a client allowing cards
        /// and takeaway, with a staff member holding only deleted cards, gives Card then TakeAway
        /// here but only TakeAway from GetProducts.
        /// </summary>
        public virtual IEnumerable<short> GetProducts_V3()
        {
            var products = new List<short>();
            if (Client.IsCardTelmeRexAllow)
            {
                products.Add((short)Shared.Enums.Client.Products.Card);
            }

            SetCommonProducts(products);

            return products;
        }

        /// <summary>
        /// Appends client-level products to the given list in a fixed order, each at most once per
        /// call, driven by the Client flags; Client must be loaded. Delivery alone needs three
        /// conditions: IsDeliveryAllow, a DeliveryOrderCreator other than Client, and at least one
        /// Client_DeliveryPoint not flagged deleted.
        /// </summary>
        private void SetCommonProducts(List<short> products)
        {
            if (Client.IsDeliveryAllow && Client.DeliveryOrderCreator != DeliveryOrderCreator.Client)
            {
                if (Client.Client_DeliveryPoint.Any(cdp => !cdp.IsDeleted))
                {
                    products.Add((short)Shared.Enums.Client.Products.Delivery);
                }
            }
            if (Client.AllowJoinDelivery)
            {
                products.Add((short)Shared.Enums.Client.Products.JoinDelivery);
            }
            if (Client.IsTakeAwayAllow)
            {
                products.Add((short)Shared.Enums.Client.Products.TakeAway);
            }
            if (Client.IsVendingAllow)
            {
                products.Add((short)Shared.Enums.Client.Products.Vending);
            }
            if (Client.IsPersonalCabinetsAllow)
            {
                products.Add((short)Shared.Enums.Client.Products.Cabinets);
            }
            // IsFizikAllow is nullable, and null is treated as not allowed.
            if (Client.IsFizikAllow ?? false)
            {
                products.Add((short)Shared.Enums.Client.Products.Physical);
            }
            if (Client.IsRationDeliveryAllow)
            {
                products.Add((short)Shared.Enums.Client.Products.RationDelivery);
            }
            if (Client.IsSnackBarAllow)
            {
                products.Add((short)Shared.Enums.Client.Products.SnackBar);
            }
            if (Client.IsLineCookAllow)
            {
                products.Add((short)Shared.Enums.Client.Products.LineCook);
            }
            if (Client.IsQRPaymentAllow)
            {
                products.Add((short)Shared.Enums.Client.Products.QrPayment);
            }
        }
    }
}
