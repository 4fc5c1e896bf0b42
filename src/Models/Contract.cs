/*
 * Holds a contract's type, name, counterparty name and optional date. The class has no Id
 * property, so the string Guid_1C is its only identifying field.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace telmeRex.MSSQL.Models
{
    public class Contract
    {
        public string Guid_1C { get; set; }
        public short Type { get; set; }
        public string? Name { get; set; }
        public string? ContragentName { get; set; }
        public DateTime? Date { get; set; }
    }
}
