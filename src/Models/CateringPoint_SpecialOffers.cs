/*
 * Holds a text offer attached to a catering point, whose int Type resolves through TypeNavigation
 * and whose UserId links to User. CreateDateTime and UpdatedDateTime lack the Utc suffix used
 * elsewhere in these models, so their time zone is not stated.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_SpecialOffers
{
    public int Id { get; set; }

    public int CateringPointId { get; set; }

    public int Type { get; set; }

    public string Description { get; set; }

    public bool IsDeleted { get; set; }

    public DateTime CreateDateTime { get; set; }

    public DateTime UpdatedDateTime { get; set; }

    public int UserId { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }

    public virtual DicSpecialOfferType TypeNavigation { get; set; }

    public virtual User User { get; set; }
}
