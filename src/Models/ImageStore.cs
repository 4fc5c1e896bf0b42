/*
 * An image row keyed by a Guid, with a short type code, extension, raw bytes and a Uri.
 */
using System;
namespace telmeRex.MSSQL.Models
{
    public partial class ImageStore
    {
        public Guid Id { get; set; }
        public short Type { get; set; }
        public string Ext { get; set; }
        public byte[] Bytes { get; set; }
        public string Uri { get; set; }
    }
}
