/*
 * Ties a catering point to an image Guid; only the point has a reference.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class CateringPoint_ImageStore
{
    public int CateringPointId { get; set; }

    public Guid ImageId { get; set; }

    public virtual CateringPoint CateringPoint { get; set; }
}
