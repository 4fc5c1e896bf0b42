/*
 * Assigns a catering point to an organisation, which is a Client, for a day of the week held as an
 * int, with a creation timestamp, an optional deletion timestamp and an IsDeleted flag. Each
 * assignment owns a collection of Client_DeliveryPoint_History rows that starts empty.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models;

public partial class Client_DeliveryPoint
{
    public int Id { get; set; }

    public int OrganisationId { get; set; }

    public int CateringPointId { get; set; }

    public int DayOfWeek { get; set; }

    public bool IsDeleted { get; set; }

    public DateTime CreateDateUtc { get; set; }

    public DateTime? DeleteDateUtc { get; set; }

    public virtual CateringPoint CateringPoint { get; set; } = null!;

    public virtual Client Organisation { get; set; } = null!;

    public virtual ICollection<Client_DeliveryPoint_History> Client_DeliveryPoint_History { get; set; } = new HashSet<Client_DeliveryPoint_History>();
}
