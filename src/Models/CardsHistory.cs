/*
 * Repeats the Cards columns for staff, organisation, update date, deletion flag and updater, plus
 * CardId naming the Cards row it belongs to; Cards.CardsHistories is the matching collection.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class CardsHistory
{
    public long Id { get; set; }

    public long CardId { get; set; }

    public int? StaffId { get; set; }

    public int? OrganisationId { get; set; }

    public DateTime DateUpdatedUtc { get; set; }

    public bool IsDeleted { get; set; }

    public int UpdatedBy { get; set; }

    public virtual Cards Card { get; set; } = null!;

    public virtual Client? Organisation { get; set; }

    public virtual Staff? Staff { get; set; }

    public virtual User UpdatedByNavigation { get; set; } = null!;
}
