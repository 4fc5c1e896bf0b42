/*
 * A cart item line belongs to one transaction and keeps its tax sum, amount and price as longs, a
 * short tax type code, and supplier attributes as a JSON string. SetTaxInfo fills both tax fields
 * from a tax-type entry. SetAttributes serializes an attributes object into ItemAttributes.
 */
using System.Collections.Generic;
using System.Text.Json;
using telmeRex.Utils;

namespace telmeRex.MSSQL.Models
{
    public partial class AlfaCartItem
    {
        public AlfaCartItem()
        {
            AlfaBundle_CartItem = new HashSet<AlfaBundle_CartItem>();
            AlfaRefundOrder_CartItem = new HashSet<AlfaRefundOrder_CartItem>();
        }

        public int Id { get; set; }
        public long TransactionId { get; set; }
        public string Name { get; set; }
        public bool IsDeleted { get; set; }
        public long TaxSum { get; set; }
        public long Amount { get; set; }
        public long Price { get; set; }
        public short TaxType { get; set; }
        public int Quantity { get; set; }
        /// <summary> Данные поставщика (itemAttributes) в JSON </summary>
        public string ItemAttributes { get; set; }

        public virtual Transaction Transaction { get; set; }
        public virtual ICollection<AlfaBundle_CartItem> AlfaBundle_CartItem { get; set; }
        public virtual ICollection<AlfaRefundOrder_CartItem> AlfaRefundOrder_CartItem { get; set; }

        /// <summary> Ставка НДС Альфа-Банка и сумма налога (в копейках) для суммы позиции amount </summary>
        public void SetTaxInfo(DicTaxType taxType, long amount)
        {
            // A null tax type writes code 0 here and tax sum 0 on the next line, so the two fields
            // stay consistent.
            TaxType = taxType?.AlfaTaxTypeId ?? 0;
            TaxSum = taxType == null ? 0 : Client.CalcTaxSumInKopecks(taxType.Value, amount);
        }

        public void SetAttributes(AlfaAttributes attributes)
        {
            // A null attributes object clears ItemAttributes to null rather than storing the JSON
            // literal null.
            ItemAttributes = attributes == null ? null : JsonSerializer.Serialize(attributes);
        }
    }
}
