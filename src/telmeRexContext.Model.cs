/*
 * Configures the Entity Framework Core model of telmeRexContext for what its conventions leave
 * out. OnModelCreating works in one pass. It first sets composite and single-column keys, gives
 * history types a shadow Id key, marks procedure result types as keyless with no table, and maps
 * two SQL functions. It then pins down relationships that have ambiguous or oddly named foreign
 * keys, and a reflection loop rewires the remaining scaffold pairs of XNavigation and X. Order
 * matters: the loop only touches navigations whose foreign keys are still shadow properties, so
 * everything configured before it is left alone.
 */
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Models.NewCompensation;
using telmeRex.Utils;

namespace telmeRex.MSSQL;

/// <summary> Model configuration: what EF Core's conventions can't find by themselves </summary>
public partial class telmeRexContext
{
    /// <summary>
    /// EF Core calls this while building the model. Calls on modelBuilder add up, so one entity can
    /// be configured in several places and each later call refines the earlier ones: ClientHistory
    /// gets its relationships in one block and its key in another.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Keys that conventions can't find
        modelBuilder.Entity<AccessibleArea_CateringPoint>().HasKey(e => new { e.CateringPointId, e.AccessibleAreaId });
        // The order of the anonymous-type members sets the column order of the composite key. Here
        // ClientId comes first, while AccessibleArea_CateringPoint above leads with
        // CateringPointId.
        modelBuilder.Entity<AccessibleArea_Client>().HasKey(e => new { e.ClientId, e.AccessibleAreaId });
        modelBuilder.Entity<CateringPoint_Area>().HasKey(e => new { e.CateringPointId, e.AreaId });
        modelBuilder.Entity<CateringPoint_Cuisine>().HasKey(e => new { e.CateringPointId, e.CuisineId });
        modelBuilder.Entity<CateringPoint_GeoRegion>().HasKey(e => new { e.CateringPointId, e.GeoRegionId });
        modelBuilder.Entity<CateringPoint_ImageStore>().HasKey(e => new { e.CateringPointId, e.ImageId });
        // The phone string is part of the key, so one catering point can hold a given phone only
        // once. Changing Phone on a tracked entity is not allowed because EF Core rejects edits to
        // key values; delete and re-add the row instead.
        modelBuilder.Entity<CateringPoint_JoinDeliveryPhone>().HasKey(e => new { e.CateringPointId, e.Phone });
        modelBuilder.Entity<CateringPoint_Metro>().HasKey(e => new { e.CateringPointId, e.MetroId });
        modelBuilder.Entity<CateringPoint_Product>().HasKey(e => new { e.CateringPointId, e.ProductTypeId });
        modelBuilder.Entity<CateringPoint_Tag>().HasKey(e => new { e.CateringPointId, e.TagId });
        // A single-column key on CateringPointId allows at most one row per catering point, and
        // TemporarilyClosed below follows the same rule.
        modelBuilder.Entity<CateringPoint_TakeAway>().HasKey(e => e.CateringPointId);
        modelBuilder.Entity<TemporarilyClosed>().HasKey(e => e.CateringPointId);
        modelBuilder.Entity<ClientAccount>(entity =>
        {
            entity.HasKey(e => new { e.ClientId, e.ClientGroupId });
            // Version is a database-filled concurrency token. If the row changed after it was
            // read, an UPDATE or DELETE of that ClientAccount matches no row and SaveChanges
            // throws DbUpdateConcurrencyException, so callers must reload and retry.
            entity.Property(e => e.Version).IsRowVersion();
        });
        modelBuilder.Entity<ClientNotification>().HasKey(e => new { e.ClientId, e.NotificationId });
        modelBuilder.Entity<Contract>().HasKey(e => e.Guid_1C);
        // A timestamp is the key here, so two instances with the same LatestUpdateDateUtc cannot
        // be tracked in one context.
        modelBuilder.Entity<DayOffCalendarUpdated>().HasKey(e => e.LatestUpdateDateUtc);
        modelBuilder.Entity<DicBankActionCode>().HasKey(e => e.ActionCodeId);
        modelBuilder.Entity<DishComposingRule_Component>().HasKey(e => new { e.DishComposingRuleId, e.ComponentId });
        modelBuilder.Entity<Dish_DishComposingRule>().HasKey(e => new { e.DishId, e.DishComposingRuleId });
        modelBuilder.Entity<MenuClientDishes_Image>().HasKey(e => new { e.DishId, e.ImageId });
        modelBuilder.Entity<MenuClient_MenuClientDishes>().HasKey(e => new { e.MenuClientId, e.MenuClientDishId });
        modelBuilder.Entity<Message_Attachment>().HasKey(e => new { e.MessageId, e.AttachmentId });
        modelBuilder.Entity<MessengerNotificationSend_Attachment>().HasKey(e => new { e.NotificationId, e.AttachmentId });
        modelBuilder.Entity<NotificationDeliveryRule>().HasKey(e => new { e.NotificationId, e.DicNotificationDeliveryRuleTypeId });
        modelBuilder.Entity<Notification_NotificationDeliveryType>().HasKey(e => new { e.NotificationId, e.DicNotificationDeliveryTypeId });
        modelBuilder.Entity<OrderStaff_Comment>().HasKey(e => new { e.OrderStaffId, e.MessageId });
        modelBuilder.Entity<OrderStaff_Dispute>().HasKey(e => new { e.OrderStaffId, e.DisputeId });
        modelBuilder.Entity<StaffAccount>().HasKey(e => e.StaffId);
        // Keyed by StatDate, so there is one statistics row per date value.
        modelBuilder.Entity<StaffAddressStatistics>().HasKey(e => e.StatDate);
        modelBuilder.Entity<Staff_ActualBalance>().HasKey(e => e.StaffId);
        modelBuilder.Entity<Staff_Balance>().HasKey(e => e.StaffId);
        modelBuilder.Entity<Staff_TransactionSum>().HasKey(e => e.StaffId);
        modelBuilder.Entity<TransactionBase_Committed>().HasKey(e => e.TransactionBaseId);
        // The token string itself is the key, so lookups by token go straight to Find.
        modelBuilder.Entity<Tokens>().HasKey(e => e.UserToken);
        modelBuilder.Entity<User_Report>().HasKey(e => new { e.UserId, e.ReportId });
        modelBuilder.Entity<User_Role>().HasKey(e => new { e.UserId, e.RoleId });
        // History rows without a key column of their own
        modelBuilder.Entity<ClientAccountHistory>().Property<long>("Id");
        // The Property<long> call above fixes the shadow column's type, and HasKey by name then
        // makes it the key. The value exists only in the change tracker and is read through
        // EF.Property or Entry(...).Property("Id").
        modelBuilder.Entity<ClientAccountHistory>().HasKey("Id");
        modelBuilder.Entity<OrderStaffTransactionHistory>().Property<long>("Id");
        modelBuilder.Entity<OrderStaffTransactionHistory>().HasKey("Id");
        // Staff_Address uses an int shadow key, unlike the long keys of the two history types
        // above.
        modelBuilder.Entity<Staff_Address>().Property<int>("Id");
        modelBuilder.Entity<Staff_Address>().HasKey("Id");

        // Result sets of procedures and functions: keyless, not tables
        modelBuilder.Entity<GetCateringPointRating_Result>().HasNoKey().ToView(null);
        // HasNoKey makes these types query-only: they are never tracked and SaveChanges ignores
        // them. ToView(null) maps them to no table or view, so rows only come from raw SQL such as
        // FromSqlRaw on the matching DbSet.
        modelBuilder.Entity<GetAlfaOrderDebtsResult>().HasNoKey().ToView(null);
        modelBuilder.Entity<GetRestaurantsListResult>().HasNoKey().ToView(null);
        modelBuilder.Entity<GetChargesReportResult>().HasNoKey().ToView(null);
        modelBuilder.Entity<GetUsedCompensationInPeriodResult>().HasNoKey().ToView(null);
        modelBuilder.Entity<GetTransactionsFor1CResult>().HasNoKey().ToView(null);
        modelBuilder.Entity<GetJoinDeliveryOrdersInPeriodResult>().HasNoKey().ToView(null);
        modelBuilder.Entity<GetNotificationsForUserResult>().HasNoKey().ToView(null);
        modelBuilder.Entity<GetTransactionsForStaffResult>().HasNoKey().ToView(null);
        // RatingResult is the row type returned by the GetRatingAverage table-valued function
        // mapped below, which needs it to be keyless.
        modelBuilder.Entity<RatingResult>().HasNoKey().ToView(null);
        // HasDbFunction binds the static method to dbo.IsCateringPointAllowedForUser, so a call
        // inside a LINQ query becomes SQL. The C# body only throws. nameof keeps the lookup in
        // step with the method name.
        modelBuilder.HasDbFunction(typeof(telmeRexContext).GetMethod(nameof(IsCateringPointAllowedForUser))!).HasSchema("dbo");
        // Because GetRatingAverage returns IQueryable<RatingResult>, EF Core maps it as a
        // table-valued function that can be composed into queries.
        modelBuilder.HasDbFunction(typeof(telmeRexContext).GetMethod(nameof(GetRatingAverage))!).HasSchema("dbo");

        // Two or more relationships between the same two types
        modelBuilder.Entity<AlfaSumOrders>(entity =>
        {
            // Each foreign key of AlfaSumOrders is tied to its own inverse collection, so
            // AlfaOrderId and SumOrderId are never merged into one relationship or paired with the
            // wrong list.
            entity.HasOne(e => e.AlfaOrder).WithMany(e => e.AlfaSumOrderAlfaOrders).HasForeignKey(e => e.AlfaOrderId);
            entity.HasOne(e => e.SumOrder).WithMany(e => e.AlfaSumOrderSumOrders).HasForeignKey(e => e.SumOrderId);
        });
        modelBuilder.Entity<AlfaOrders>(entity =>
        {
            // Self-reference: ParentOrderId links an order to its parent, and InverseParentOrder
            // lists the children, forming a tree.
            entity.HasOne(e => e.ParentOrder).WithMany(e => e.InverseParentOrder).HasForeignKey(e => e.ParentOrderId);
            entity.HasOne(e => e.CreatedByNavigation).WithMany(e => e.AlfaOrders).HasForeignKey(e => e.CreatedBy);
            entity.HasOne(e => e.RequestType).WithMany(e => e.AlfaOrders).HasForeignKey(e => e.RequestTypeId);
            // In a one-to-one, the generic HasForeignKey<AlfaOrder_Bundle> puts the foreign key on
            // the bundle and makes AlfaOrders the principal. Without the type argument, EF Core
            // cannot tell which side depends on the other.
            entity.HasOne(e => e.AlfaOrder_Bundle).WithOne(e => e.AlfaOrder).HasForeignKey<AlfaOrder_Bundle>(e => e.AlfaOrderId);
        });
        modelBuilder.Entity<AllowedCateringPointClient>(entity =>
        {
            entity.HasOne(e => e.CreatedByNavigation).WithMany(e => e.AllowedCateringPointClientCreatedByNavigations).HasForeignKey(e => e.CreatedBy);
            // CreatedBy and DeletedBy point the same way, so each gets its own inverse collection
            // to keep the two audit links apart.
            entity.HasOne(e => e.DeletedByNavigation).WithMany(e => e.AllowedCateringPointClientDeletedByNavigations).HasForeignKey(e => e.DeletedBy);
            // The foreign key is named RestaurantGroupId while the navigation is
            // AllowedRestaurantsGroup, a pair that conventions would not match.
            entity.HasOne(e => e.AllowedRestaurantsGroup).WithMany(e => e.AllowedCateringPointClients).HasForeignKey(e => e.RestaurantGroupId);
        });
        modelBuilder.Entity<Client>(entity =>
        {
            entity.HasOne(e => e.LineCookDeliveryPoint).WithMany(e => e.Clients).HasForeignKey(e => e.LineCookDeliveryPointId);
            entity.HasOne(e => e.RepresentationExpensesStaff).WithMany(e => e.Clients).HasForeignKey(e => e.RepresentationExpensesStaffId);
            entity.HasOne(e => e.CreatedByNavigation).WithMany(e => e.ClientCreatedByNavigations).HasForeignKey(e => e.CreatedBy);
            entity.HasOne(e => e.ManagerNavigation).WithMany(e => e.ClientManagerNavigations).HasForeignKey(e => e.Manager);
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.ClientUpdatedByNavigations).HasForeignKey(e => e.UpdatedBy);
        });
        modelBuilder.Entity<CateringPoint>(entity =>
        {
            // This pairs with ShippingSettings.DeliveryCateringPoint below: CateringPoint and
            // ShippingSettings reference each other in both directions, each through its own
            // foreign key.
            entity.HasOne(e => e.Client).WithMany(e => e.CateringPoints).HasForeignKey(e => e.ClientId);
            entity.HasOne(e => e.DeliveryShippingSetting).WithMany(e => e.CateringPoints).HasForeignKey(e => e.DeliveryShippingSettingId);
        });
        // This is the reverse direction of DeliveryShippingSetting above. Naming the foreign key
        // and the inverse keeps the two links between these types as separate relationships.
        modelBuilder.Entity<ShippingSettings>()
            .HasOne(e => e.DeliveryCateringPoint).WithMany(e => e.ShippingSettings).HasForeignKey(e => e.DeliveryCateringPointId);
        modelBuilder.Entity<Client_Commission>(entity =>
        {
            entity.HasOne(e => e.Client).WithMany(e => e.Client_CommissionClient).HasForeignKey(e => e.ClientId);
            entity.HasOne(e => e.Organisation).WithMany(e => e.Client_CommissionOrganisation).HasForeignKey(e => e.OrganisationId);
        });
        modelBuilder.Entity<Staff>(entity =>
        {
            entity.HasOne(e => e.Client).WithMany(e => e.Staffs).HasForeignKey(e => e.ClientId);
            // Staff.UpdatedBy and User.StaffId below link Staff and User in opposite directions.
            // Each is set with its own inverse, Staffs and Users.
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.Staffs).HasForeignKey(e => e.UpdatedBy);
            // ChargeRuleId and CompensationRuleId each get a distinct inverse collection.
            // StaffHistory and Staff_FutureSetting repeat the same pairing below with their own
            // collections.
            entity.HasOne(e => e.ChargeRule).WithMany(e => e.StaffChargeRules).HasForeignKey(e => e.ChargeRuleId);
            entity.HasOne(e => e.CompensationRule).WithMany(e => e.StaffCompensationRules).HasForeignKey(e => e.CompensationRuleId);
        });
        modelBuilder.Entity<User>(entity =>
        {
            entity.HasOne(e => e.Staff).WithMany(e => e.Users).HasForeignKey(e => e.StaffId);
            // Self-reference: CreatedByUserId points at another User, and InverseCreatedByUser
            // lists the users that user created.
            entity.HasOne(e => e.CreatedByUser).WithMany(e => e.InverseCreatedByUser).HasForeignKey(e => e.CreatedByUserId);
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.InverseUpdatedByNavigation).HasForeignKey(e => e.UpdatedBy);
        });
        modelBuilder.Entity<StaffHistory>(entity =>
        {
            entity.HasOne(e => e.ChargeRule).WithMany(e => e.StaffHistoryChargeRules).HasForeignKey(e => e.ChargeRuleId);
            entity.HasOne(e => e.CompensationRule).WithMany(e => e.StaffHistoryCompensationRules).HasForeignKey(e => e.CompensationRuleId);
        });
        modelBuilder.Entity<Staff_FutureSetting>(entity =>
        {
            entity.HasOne(e => e.ChargeRule).WithMany(e => e.Staff_FutureSettingChargeRule).HasForeignKey(e => e.ChargeRuleId);
            entity.HasOne(e => e.CompensationRule).WithMany(e => e.Staff_FutureSettingCompensationRule).HasForeignKey(e => e.CompensationRuleId);
        });
        modelBuilder.Entity<ClientHistory>(entity =>
        {
            entity.HasOne(e => e.CreatedByNavigation).WithMany(e => e.ClientHistoryCreatedByNavigations).HasForeignKey(e => e.CreatedBy);
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.ClientHistoryUpdatedByNavigations).HasForeignKey(e => e.UpdatedBy);
        });
        modelBuilder.Entity<DeliveryMenu>(entity =>
        {
            entity.HasOne(e => e.CreatedByNavigation).WithMany(e => e.DeliveryMenuCreatedByNavigations).HasForeignKey(e => e.CreatedBy);
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.DeliveryMenuUpdatedByNavigations).HasForeignKey(e => e.UpdatedBy);
        });
        modelBuilder.Entity<DeliveryMenuContent>(entity =>
        {
            entity.HasOne(e => e.CreatedByNavigation).WithMany(e => e.DeliveryMenuContentCreatedByNavigations).HasForeignKey(e => e.CreatedBy);
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.DeliveryMenuContentUpdatedByNavigations).HasForeignKey(e => e.UpdatedBy);
            // ContentParentId nests menu content under other content; InverseContentParent holds
            // the children.
            entity.HasOne(e => e.ContentParent).WithMany(e => e.InverseContentParent).HasForeignKey(e => e.ContentParentId);
        });
        modelBuilder.Entity<DicDishesCategory>()
            .HasOne(e => e.Parent).WithMany(e => e.InverseParent).HasForeignKey(e => e.ParentId);
        modelBuilder.Entity<DishComposingRule>()
            .HasOne(e => e.Padent).WithMany(e => e.InversePadent).HasForeignKey(e => e.PadentId);
        modelBuilder.Entity<Dish_Component>(entity =>
        {
            // The composite key (DishId, ComponentId) lets a component appear once per dish. Dish
            // and Component then each get a separate inverse collection.
            entity.HasKey(e => new { e.DishId, e.ComponentId });
            entity.HasOne(e => e.Dish).WithMany(e => e.Dish_ComponentDish).HasForeignKey(e => e.DishId);
            entity.HasOne(e => e.Component).WithMany(e => e.Dish_ComponentComponent).HasForeignKey(e => e.ComponentId);
        });
        modelBuilder.Entity<Dispute>(entity =>
        {
            entity.HasOne(e => e.OpenedByNavigation).WithMany(e => e.DisputeOpenedByNavigations).HasForeignKey(e => e.OpenedBy);
            entity.HasOne(e => e.ClosedByNavigation).WithMany(e => e.DisputeClosedByNavigations).HasForeignKey(e => e.ClosedBy);
        });
        modelBuilder.Entity<FAQItem>(entity =>
        {
            entity.HasOne(e => e.CreatedByNavigation).WithMany(e => e.FAQItemCreatedByNavigations).HasForeignKey(e => e.CreatedBy);
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.FAQItemUpdatedByNavigations).HasForeignKey(e => e.UpdatedBy);
        });
        modelBuilder.Entity<LoyaltyRules>(entity =>
        {
            entity.HasOne(e => e.CreatedByNavigation).WithMany(e => e.LoyaltyRulesCreatedByNavigations).HasForeignKey(e => e.CreatedBy);
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.LoyaltyRulesUpdatedByNavigations).HasForeignKey(e => e.UpdatedBy);
        });
        modelBuilder.Entity<Message>(entity =>
        {
            entity.HasOne(e => e.CreatedByNavigation).WithMany(e => e.MessageCreatedByNavigations).HasForeignKey(e => e.CreatedBy);
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.MessageUpdatedByNavigations).HasForeignKey(e => e.UpdatedBy);
            entity.HasOne(e => e.Parent).WithMany(e => e.InverseParent).HasForeignKey(e => e.ParentId);
        });
        modelBuilder.Entity<News>(entity =>
        {
            entity.HasOne(e => e.CreatedByNavigation).WithMany(e => e.NewsCreatedByNavigations).HasForeignKey(e => e.CreatedBy);
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.NewsUpdatedByNavigations).HasForeignKey(e => e.UpdatedBy);
        });
        // Orders: one table, the subtype is the order type (DicOrderType), in OrderDeliveryType's numbers
        modelBuilder.Entity<OrderStaff>(entity =>
        {
            entity.HasOne(e => e.ParentOrder).WithMany(e => e.InverseParentOrder).HasForeignKey(e => e.ParentOrderId);
            // TypeId is declared as a shadow byte first because it serves two roles: discriminator
            // and foreign key to Type. Sharing one column keeps an order's CLR subtype and its
            // Type row in agreement. EF Core writes TypeId from the subtype when it inserts.
            entity.Property<byte>("TypeId");
            // Delivery and Ration share the value 3, so RegularOrderStaff covers both.
            // JoinDelivery is 2, Vending 7 and TakeAway 8. The byte casts match the byte-backed
            // enum. A row whose TypeId is none of these four values matches no mapped subtype.
            entity.HasDiscriminator<byte>("TypeId")
                .HasValue<RegularOrderStaff>((byte)OrderDeliveryType.Ration)
                .HasValue<JoinDeliveryOrderStaff>((byte)OrderDeliveryType.JoinDelivery)
                .HasValue<VendingOrderStaff>((byte)OrderDeliveryType.Vending)
                .HasValue<TakeAwayOrderStaff>((byte)OrderDeliveryType.TakeAway);
            // The string overload is required because TypeId has no CLR property to point a lambda
            // at.
            entity.HasOne(e => e.Type).WithMany(e => e.OrderStaffs).HasForeignKey("TypeId");
        });
        modelBuilder.Entity<OrderStaffMenu>()
            .HasOne(e => e.Parent).WithMany(e => e.InverseParent).HasForeignKey(e => e.ParentId);
        modelBuilder.Entity<PaymentOrder>(entity =>
        {
            entity.HasOne(e => e.CreatedByNavigation).WithMany(e => e.PaymentOrderCreatedByNavigations).HasForeignKey(e => e.CreatedBy);
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.PaymentOrderUpdatedByNavigations).HasForeignKey(e => e.UpdatedBy);
        });
        modelBuilder.Entity<SupportMessage>(entity =>
        {
            entity.HasOne(e => e.CreatedByNavigation).WithMany(e => e.SupportMessageCreatedByNavigations).HasForeignKey(e => e.CreatedBy);
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.SupportMessageUpdatedByNavigations).HasForeignKey(e => e.UpdatedBy);
        });
        modelBuilder.Entity<Transaction>(entity =>
        {
            entity.HasOne(e => e.OrganisationReport).WithMany(e => e.TransactionOrganisationReports).HasForeignKey(e => e.OrganisationReportId);
            // OrganisationReportId and RestourantReportId each link to a report with a distinct
            // inverse collection. The names are used as they stand in the model.
            entity.HasOne(e => e.RestourantReport).WithMany(e => e.TransactionRestourantReports).HasForeignKey(e => e.RestourantReportId);
        });
        modelBuilder.Entity<UserHistory>(entity =>
        {
            // UserHistory has three links of its own (UserId, CreatedByUserId, UpdatedBy), each
            // with its own inverse collection on the related type.
            entity.HasOne(e => e.User).WithMany(e => e.UserHistoryUsers).HasForeignKey(e => e.UserId);
            entity.HasOne(e => e.CreatedByUser).WithMany(e => e.UserHistoryCreatedByUsers).HasForeignKey(e => e.CreatedByUserId);
            entity.HasOne(e => e.UpdatedByNavigation).WithMany(e => e.UserHistoryUpdatedByNavigations).HasForeignKey(e => e.UpdatedBy);
        });

        // A key and foreign keys under names that conventions don't take
        modelBuilder.Entity<ClientHistory>().HasKey(e => e.HistoryId);
        modelBuilder.Entity<MenuClientFilling>(entity =>
        {
            // The foreign keys are DishId and CategoryId, not MenuClientDishId and
            // MenuClientDishCategoryId, so convention would not find them.
            entity.HasOne(e => e.MenuClientDish).WithMany(e => e.MenuClientFilling).HasForeignKey(e => e.DishId);
            entity.HasOne(e => e.MenuClientDishCategory).WithMany(e => e.MenuClientFilling).HasForeignKey(e => e.CategoryId);
        });
        // MessengerSettingId does not follow the MessengerNotificationSettings navigation's name
        // and has to be given explicitly.
        modelBuilder.Entity<MessengerNotificationSend>()
            .HasOne(e => e.MessengerNotificationSettings).WithMany(e => e.MessengerNotificationSends).HasForeignKey(e => e.MessengerSettingId);
        // The vacation's user is reached through CreatedBy, not a UserId column.
        modelBuilder.Entity<Staff_Vacation>()
            .HasOne(e => e.User).WithMany(e => e.Staff_Vacation).HasForeignKey(e => e.CreatedBy);

        // The rest of the scaffold's pairs: navigation XNavigation, foreign key X (CreatedBy, Status, Type, ...)
        foreach (var entityType in modelBuilder.Model.GetEntityTypes().ToList())
            foreach (var navigation in entityType.GetDeclaredNavigations().Where(n => n.IsOnDependent && n.Name.EndsWith("Navigation")).ToList())
            {
                // The range strips the suffix, so CreatedByNavigation becomes CreatedBy. Both
                // ToList calls take snapshots, because reconfiguring relationships inside the loop
                // changes the collections being enumerated.
                var foreignKey = navigation.Name[..^"Navigation".Length];
                // Only relationships whose foreign key is still all shadow properties are rewired,
                // and only if the entity has a CLR property named X. For example, StatusNavigation
                // on an entity with a Status property becomes HasOne(...,
                // "StatusNavigation").WithMany(inverse).HasForeignKey("Status"). When the
                // navigation has no inverse, WithMany(null) leaves the principal without a
                // collection.
                if (navigation.ForeignKey.Properties.All(p => p.IsShadowProperty()) && entityType.ClrType.GetProperty(foreignKey) != null)
                    modelBuilder.Entity(entityType.ClrType)
                        .HasOne(navigation.TargetEntityType.ClrType, navigation.Name)
                        .WithMany(navigation.Inverse?.Name)
                        .HasForeignKey(foreignKey);
            }

        // SQLite (the stand-in for SQL Server in tests) can't compare or order TimeSpan: there it is stored as ticks
        if (Database.ProviderName == "Microsoft.EntityFrameworkCore.Sqlite")
            foreach (var property in modelBuilder.Model.GetEntityTypes().SelectMany(t => t.GetProperties())
                         .Where(p => p.ClrType == typeof(TimeSpan) || p.ClrType == typeof(TimeSpan?)))
                property.SetValueConverter(new Microsoft.EntityFrameworkCore.Storage.ValueConversion.TimeSpanToTicksConverter());

        // Dictionary ids that the code names (ChargeRule, RestaurantStatus, DishType, ...) are fixed codes, 0 among them
        modelBuilder.Entity<DicChargeRule>().Property(e => e.Id).ValueGeneratedNever();
        // Without ValueGeneratedNever, an integer key counts as store-generated, so an Id of 0
        // would be read as unset and left to the database. These ids are written exactly as the
        // code gives them.
        modelBuilder.Entity<DicCateringPointStatus>().Property(e => e.Id).ValueGeneratedNever();
        // DicProductType's key property is named id in lowercase and is referenced as it stands.
        modelBuilder.Entity<DicProductType>().Property(e => e.id).ValueGeneratedNever();
        // These ids are the OrderDeliveryType numbers that the OrderStaff discriminator writes
        // into TypeId.
        modelBuilder.Entity<DicOrderType>().Property(e => e.Id).ValueGeneratedNever();
        // OrderStatus starts at Transaction = 0, the value that would otherwise read as an unset
        // generated key.
        modelBuilder.Entity<DicOrderStaffStatus>().Property(e => e.Id).ValueGeneratedNever();
        modelBuilder.Entity<DicAlfaRequestType>().Property(e => e.Id).ValueGeneratedNever();
        modelBuilder.Entity<DicSpecialOfferType>().Property(e => e.Id).ValueGeneratedNever();
        modelBuilder.Entity<DicNotification>().Property(e => e.Id).ValueGeneratedNever();
    }
}
