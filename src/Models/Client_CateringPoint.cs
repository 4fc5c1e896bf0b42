/*
 * Joins one Client to one CateringPoint by their ids, with its own Id and required references to
 * both sides.
 */
namespace telmeRex.MSSQL.Models
{
    public partial class Client_CateringPoint
    {
        public int Id { get; set; }

        public int ClientId { get; set; }

        public int CateringPointId { get; set; }

        public virtual CateringPoint CateringPoint { get; set; } = null!;

        public virtual Client Client { get; set; } = null!;
    }
}
