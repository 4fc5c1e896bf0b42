/*
 * A tax type with a name, a byte Value and an optional AlfaTaxTypeId.
 */
namespace telmeRex.MSSQL.Models
{
    public class DicTaxType
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public byte Value { get; set; }

        public short? AlfaTaxTypeId { get; set; }
    }
}
