/*
 * Stores a set of user account columns plus a UserRole string. UserId is required, while the
 * staff, creator and updater references stay optional. It has no fields for activity dates,
 * onboarding, avatar, logo or tokens, so those values are not kept here.
 */
using System;

namespace telmeRex.MSSQL.Models
{
    public partial class UserHistory
    {
        public UserHistory()
        {
        }

        public int Id { get; set; }
        public int UserId { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public Guid? ResetPasswordKey { get; set; }
        public string NewPassword { get; set; }
        public string UrlReferer { get; set; }
        public DateTime RowCreateDateTime { get; set; }
        public DateTime? RowUpdateDateTime { get; set; }
        public string InviteCode { get; set; }
        public int? StaffId { get; set; }
        public bool IsDeleted { get; set; }
        public int? CreatedByUserId { get; set; }
        public bool IsUserAgreementAccepted { get; set; }
        public bool IsPasswordResetDisabled { get; set; }
        public int? UpdatedBy { get; set; }
        /// <summary>
        /// UserRole is a single string, not a link to User_Role rows.
        /// </summary>
        public string UserRole { get; set; }

        public virtual User CreatedByUser { get; set; }
        public virtual Staff Staff { get; set; }
        public virtual User UpdatedByNavigation { get; set; }
        public virtual User User { get; set; }
    }
}
