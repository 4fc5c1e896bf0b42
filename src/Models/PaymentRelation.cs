/*
 * Links an organisation, stored as a Client through OrganisationId, to a catering point, with a
 * short Type, a time and a soft-delete flag.
 */
using System;
#nullable disable
namespace telmeRex.MSSQL.Models;
public class PaymentRelation {
    public int  Id  { get; set; } 
    public int  OrganisationId  { get; set; } 
    public int  CateringPointId  { get; set; } 
    public short  Type  { get; set; } 
    public DateTime  DateTimeUtc  { get; set; } 
    public bool  IsDeleted  { get; set; } 
    public virtual CateringPoint  CateringPoint { get; set; }
    public virtual Client  Organisation { get; set; }
}
