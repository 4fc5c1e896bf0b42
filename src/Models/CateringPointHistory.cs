/*
 * Holds one record of a catering point's settings as plain settable properties with no logic. The
 * settings cover address, hours, delivery, join-delivery, take-away, loyalty and menu-sync fields.
 * The record ties to its point through CateringPointId and the CateringPoint reference, and
 * ChangedBy with ChangedDateUtc store who made it and when. Only CateringPoint is exposed as an
 * object. CityId, ClientId, LoyaltyBlockId, LogoId and the other ids are bare keys, so their rows
 * must be looked up separately.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class CateringPointHistory
{
    public int Id { get; set; }

    /// <summary>
    /// Key of the point this record belongs to; nothing in this class keeps it in step with the
    /// CateringPoint reference.
    /// </summary>
    public int CateringPointId { get; set; }

    public int CityId { get; set; }

    public int ClientId { get; set; }

    /// <summary>
    /// No constructor sets the string properties, so each starts as null and callers must handle
    /// null as well as empty text.
    /// </summary>
    public string Address { get; set; }

    public short Status { get; set; }

    public string Description { get; set; }

    public string WebSite { get; set; }

    public string Phones { get; set; }

    public string WorkTime { get; set; }

    public string WorkTimeWeekends { get; set; }

    public string LunchTime { get; set; }

    public string LunchDescription { get; set; }

    public string BreakfastTime { get; set; }

    public string BreakfastDescription { get; set; }

    public string Discounts { get; set; }

    /// <summary>
    /// A byte, so the value is limited to 0 through 255; storing an int here needs a cast that
    /// wraps or throws depending on checked context.
    /// </summary>
    public byte HourReportTime { get; set; }

    /// <summary>
    /// Nullable, so null means no value was stored, which is distinct from 0.
    /// </summary>
    public int? RubToPoint { get; set; }

    public bool IsDeliveryPoint { get; set; }

    public string DeliveryTime { get; set; }

    /// <summary>
    /// Each TimeSpan? holds a time without a date, and null means unset.
    /// </summary>
    public TimeSpan? SendOrderTime { get; set; }

    public bool IsWeekend { get; set; }

    public decimal? MinDeliverySum { get; set; }

    public string OrderEmail { get; set; }

    public int? LoyaltyBlockId { get; set; }

    public bool IsLoyaltyActive { get; set; }

    /// <summary>
    /// Lat and Lng are nullable independently, so a record may carry one coordinate without the
    /// other.
    /// </summary>
    public double? Lat { get; set; }

    public double? Lng { get; set; }

    public TimeSpan? DeliveryPreOrderTime { get; set; }

    public TimeSpan? DeliveryOrderCommitTime { get; set; }

    public TimeSpan? DeliveryOrderTransactionTime { get; set; }

    public int DeviceBlockReminderHours { get; set; }

    public int DeviceBlockHours { get; set; }

    public bool IsHidden { get; set; }

    public decimal? MinLunchPrice { get; set; }

    public decimal? MaxLunchPrice { get; set; }

    public string Name { get; set; }

    public short? TypeId { get; set; }

    /// <summary>
    /// Nullable, unlike ChangedDateUtc, so a record may have no publication time.
    /// </summary>
    public DateTime? PublishedDateUtc { get; set; }

    public string LunchWebLink { get; set; }

    public TimeSpan? LunchTimeFrom { get; set; }

    public TimeSpan? LunchTimeTo { get; set; }

    public string LoyaltyDescription { get; set; }

    public int? JoinDeliveryOrderCommitMinutes { get; set; }

    public decimal? JoinDeliveryMinSum { get; set; }

    public bool IsJoinDeliveryActive { get; set; }

    public string JoinDeliveryDescription { get; set; }

    public decimal? JoinDeliveryShippingSum { get; set; }

    public decimal? JoinMinSumForDiscount { get; set; }

    public short? JoinDiscountPercent { get; set; }

    public bool DeliveryWithoutDevice { get; set; }

    public int ChangedBy { get; set; }

    /// <summary>
    /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null.
    /// </summary>
    public DateTime ChangedDateUtc { get; set; }

    public string SearchWords { get; set; }

    public string DeliveryDescription { get; set; }

    public string PromotionDescription { get; set; }

    public short JoinDiscountPercentLunch { get; set; }

    public short TelmeRexOnlineDiscount { get; set; }

    public string MenuSyncUrl { get; set; }

    public int? MenuSyncType { get; set; }

    public string MenuSyncExceptCategories { get; set; }

    public string MenuSyncExceptDishes { get; set; }

    public string MenuSyncImagesUrl { get; set; }

    public string MenuSyncCategoriesDishesDescription { get; set; }

    public bool IsSnackBarActive { get; set; }

    public bool IsLineCookActive { get; set; }

    public bool IsRationDeliveryActive { get; set; }

    public bool IsCardTelmeRexActive { get; set; }

    public bool IsCorporateEventActive { get; set; }

    public string MenuSyncCopyCategories { get; set; }

    public string JoinOrderEmail { get; set; }

    public string JoinMenuUploadMethod { get; set; }

    public string JoinSpecialDiscountDescription { get; set; }

    public string JoinLunchDescription { get; set; }

    public string JoinOrderSendMethodDescription { get; set; }

    public string JoinDeliveryPhone { get; set; }

    public string DeliveryContacts { get; set; }

    public bool IsVendingActive { get; set; }

    public bool JoinRoundKop { get; set; }

    public string WhereToCommentEmail { get; set; }

    public string JoinOrderDisputeEmail { get; set; }

    public string OrderDisputeEmail { get; set; }

    public int? DeliveryCommitDays { get; set; }

    public bool IsTakeAwayActive { get; set; }

    public int? TakeAwayOrderCommitMinutes { get; set; }

    /// <summary>
    /// A Guid key with no navigation property here; null means none is set.
    /// </summary>
    public Guid? LogoId { get; set; }

    public Guid? BackGroundId { get; set; }

    public string MenuSyncBaseUrl { get; set; }

    public string IntegrationSettings { get; set; }

    /// <summary>
    /// Three states: true, false, or null when no choice was stored.
    /// </summary>
    public bool? NotWorkingOnDayOff { get; set; }

    public string IntegrationPaymentMethod { get; set; }

    public bool JoinPreOrderAllow { get; set; }

    /// <summary>
    /// A byte like HourReportTime, so the range is 0 to 255.
    /// </summary>
    public byte JoinPreOrderDays { get; set; }

    public string StopListUrl { get; set; }

    public bool JoinFoodstuffActive { get; set; }

    public string JoinDeliveryCourierPhones { get; set; }

    public int? DeliveryShippingSettingId { get; set; }

    public int? IsDeliveryGroupByAddressActive { get; set; }

    public TimeSpan? DeliveryLineCookStartTime { get; set; }

    /// <summary>
    /// Nothing in this class sets it, so it stays null unless assigned, even when CateringPointId
    /// has a value.
    /// </summary>
    public virtual CateringPoint CateringPoint { get; set; }
}
