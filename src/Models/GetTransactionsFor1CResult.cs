/*
 * Transaction row for an export query. It holds the transaction date and creation date, the client
 * and catering point, optional organisation and restaurant report ids with their period ends, a
 * byte type code, a quantity, sums and commission. It also carries a row number and a total row
 * count.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace telmeRex.MSSQL.Models
{
    public partial class GetTransactionsFor1CResult
    {
        public DateTime Date { get; set; }
        public DateTime DateCreated { get; set; }
        public int ClientId { get; set; }
        public int? OrganisationReportId { get; set; }
        public DateTime? OrganisationPeriodEnd { get; set; }
        public int CateringPointId { get; set; }
        public int? RestaurantReportId { get; set; }
        public DateTime? RestaurantPeriodEnd { get; set; }
        /// <summary>
        /// Type is a byte code; the code here gives no meaning for its values.
        /// </summary>
        public byte Type { get; set; }
        public int Quantity { get; set; }
        public decimal Sum { get; set; }
        public decimal PurseSum { get; set; }
        public decimal Commission { get; set; }
        /// <summary>
        /// RowNumber is the declared key and is a long here, unlike the int RowNumber in
        /// GetTransactionsForStaffResult.
        /// </summary>
        [Key]
        public long RowNumber { get; set; }
        public int TotalRowsCount { get; set; }
    }
}
