/*
 * Declares the entity sets of the EF Core context for staff, support messages, sync state,
 * transactions, users, vending devices, payments and the group, compensation and rule model, and
 * supplies a fallback database setup. EF Core picks up each DbSet property as a queryable,
 * change-tracked entity set. OnConfiguring runs when the context is first used and acts only when
 * no options were passed in by the caller.
 */
using Microsoft.EntityFrameworkCore;
using telmeRex.Utils;
using telmeRex.Shared.Enums;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Models.NewCompensation;

namespace telmeRex.MSSQL
{
    public partial class telmeRexContext : DbContext
    {
        /// <summary>
        /// Each set is virtual, so a derived context or a test double can override it; code queries
        /// through these properties, as in context.User.
        /// </summary>
        public virtual DbSet<Staff_Vacation> Staff_Vacation { get; set; }
        public virtual DbSet<Staff_i_Free> Staff_i_Free { get; set; }
        public virtual DbSet<SupportMessage> SupportMessage { get; set; }
        public virtual DbSet<SupportMessageImage> SupportMessageImage { get; set; }
        public virtual DbSet<SyncState> SyncState { get; set; }
        public virtual DbSet<TemporarilyClosed> TemporarilyClosed { get; set; }
        public virtual DbSet<Tokens> Tokens { get; set; }
        public virtual DbSet<Transaction> Transaction { get; set; }
        public virtual DbSet<TransactionBase> TransactionBase { get; set; }
        public virtual DbSet<Transaction_vw> Transaction_vw { get; set; }
        public virtual DbSet<Transactions> Transactions { get; set; }
        public virtual DbSet<UncommittedTransaction> UncommittedTransaction { get; set; }
        public virtual DbSet<UnsubscribedNotification> UnsubscribedNotification { get; set; }
        public virtual DbSet<UnsubscribedNotificationClient> UnsubscribedNotificationClient { get; set; }
        public virtual DbSet<User> User { get; set; }
        public virtual DbSet<UserActivityLog> UserActivityLog { get; set; }
        public virtual DbSet<UserHistory> UserHistory { get; set; }
        public virtual DbSet<User_AccessibleArea> User_AccessibleArea { get; set; }
        public virtual DbSet<User_CateringPoint> User_CateringPoint { get; set; }
        public virtual DbSet<User_Client> User_Client { get; set; }
        public virtual DbSet<User_Report> User_Report { get; set; }
        public virtual DbSet<User_Role> User_Role { get; set; }
        public virtual DbSet<User_RefreshToken> User_RefreshToken { get; set; }
        public virtual DbSet<User_ReplacedOldJwtToken> User_ReplacedOldJwtToken { get; set; }
        public virtual DbSet<User_ReplacedOldAccessToken> User_ReplacedOldAccessToken { get; set; }
        public virtual DbSet<UserPersonalArea_Rating> UserPersonalArea_Rating { get; set; }
        public virtual DbSet<VendingDevice> VendingDevice { get; set; }
        public virtual DbSet<VendingDevice_Menu> VendingDevice_Menu { get; set; }
        public virtual DbSet<VendingDevice_MenuDish> VendingDevice_MenuDish { get; set; }
        public virtual DbSet<YandexPayment> YandexPayment { get; set; }
        /// <summary>
        /// From here several property names differ from their entity type (Groups holds Group,
        /// Compensations holds CompensationNew, then Rules and UserPushTokens), so queries must use
        /// the property name, not the type name.
        /// </summary>
        public virtual DbSet<Group> Groups { get; set; }
        public virtual DbSet<CustomerGroup> CustomerGroup { get; set; }
        /// <summary>
        /// CompensationNew comes from the NewCompensation models namespace imported above.
        /// </summary>
        public virtual DbSet<CompensationNew> Compensations { get; set; }
        public virtual DbSet<GroupCompensation> GroupCompensation { get; set; }
        public virtual DbSet<Rule> Rules { get; set; }
        public virtual DbSet<OperationsReport> OperationsReport { get; set; }
        public virtual DbSet<Actualizer> Actualizer { get; set; }
        public virtual DbSet<UserPushToken> UserPushTokens { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // IsConfigured is true when a provider was already set by the caller, for example
            // through AddDbContext, and then nothing here replaces it.
            if (!optionsBuilder.IsConfigured)
            {
#warning To protect potentially sensitive information in your connection string, you should move it out of source code.
                // Fallback: the SQL Server provider with NetTopologySuite, so spatial columns map
                // to geometry objects; multiple active result sets let several readers stay open
                // on one connection.
                optionsBuilder.UseSqlServer("Data Source=172.27.192.121;Initial Catalog=telmeRexCastles;User ID=telmeRexUser;Password=<PASSWORD>;Application Name=telmeRex.API2Test;MultipleActiveResultSets=True", x => x.UseNetTopologySuite());
            }
        }
    }
}
