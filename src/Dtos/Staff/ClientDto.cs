/*
 * Flat staff-side shape of a client organization: ids, address and contact text, feature flags and
 * a time zone, with no references to other objects.
 */
namespace telmeRex.MSSQL.Dtos.Staff
{
    public class ClientDto
    {
        public int Id { get; set; }
        public string OrganizationName { get; set; }
        public string Address { get; set; }
        public string BankName { get; set; }
        public int CityId { get; set; }
        public string FactAddress { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string WebSite { get; set; }
        public string LegalEntity { get; set; }
        /// <summary>
        /// Nullable, unlike the other three flags, so a missing value stays distinct from false.
        /// </summary>
        public bool? IsFizikAllow { get; set; }
        public bool IsQRPaymentAllow { get; set; }
        public bool IsCardTelmeRexAllow { get; set; }
        public bool IsVendingAllow { get; set; }
        public int TimeZone { get; set; }
    }
}
