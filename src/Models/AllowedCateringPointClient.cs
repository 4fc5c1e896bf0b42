/*
 * Grants one Client access to one CateringPoint for a product type, optionally scoped to an
 * AllowedRestaurantsGroups row, with creation and deletion stamps that point at User records.
 */
using System;
using telmeRex.MSSQL.Models.NewCompensation;

namespace telmeRex.MSSQL.Models;

public partial class AllowedCateringPointClient
{
    public int Id { get; set; }

    public int ClientId { get; set; }

    public int CateringPointId { get; set; }

    public DateTime CreatedUtc { get; set; }

    public int CreatedBy { get; set; }

    /// <summary>
    /// DeletedUtc and DeletedBy are nullable while CreatedUtc and CreatedBy are not, so every row
    /// has creation data and only some have deletion data.
    /// </summary>
    public DateTime? DeletedUtc { get; set; }

    public int? DeletedBy { get; set; }

    public short ProductId { get; set; }

    public int? RestaurantGroupId { get; set; }

    public virtual CateringPoint CateringPoint { get; set; } = null!;

    public virtual Client Client { get; set; } = null!;

    public virtual User CreatedByNavigation { get; set; } = null!;

    public virtual User? DeletedByNavigation { get; set; }

    public virtual DicProductType Product { get; set; } = null!;

    public virtual AllowedRestaurantsGroups? AllowedRestaurantsGroup { get; set; }
}
