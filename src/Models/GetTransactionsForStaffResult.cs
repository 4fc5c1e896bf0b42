/*
 * A staff transaction row. It holds UTC times and a byte type, catering point name, address and
 * optional logo Guid, total, surcharge, purse and compensation sums, an optional purse-paid flag
 * and order items as one string. It also carries row-number and total-count columns.
 */
using System;

using System.ComponentModel.DataAnnotations;


namespace telmeRex.MSSQL.Models
{
    public partial class GetTransactionsForStaffResult
    {
        /// <summary>
        /// No [Key] attribute is present, so any key comes from the Id naming convention or from
        /// configuration.
        /// </summary>
        public long Id { get; set; }
        public DateTime DateTimeUtc { get; set; }
        public DateTime DateCreatedUtc { get; set; }
        public byte Type { get; set; }
        public int CateringPointId { get; set; }
        public string CateringPointName { get; set; }
        public string CateringPointAddress { get; set; }
        public Guid? CateringPointLogo { get; set; }
        public decimal Sum { get; set; }
        public decimal SurchargeSum { get; set; }
        public decimal PurseSum { get; set; }
        public decimal CompensationSum { get; set; }
        /// <summary>
        /// The purse-paid flag is nullable, so it has three states: true, false or unknown.
        /// </summary>
        public bool? IsPurseSumPaid { get; set; }
        public string OrderItems { get; set; }
        public int RowNumber { get; set; }
        public int TotalRowsCount { get; set; }
    }
}
