/*
 * Holds an organization record with requisites, commission rates and type and group ids as plain
 * values, plus collections of catering points, commissions, compensations, payments and reports
 * tied to it. Unlike Client, it keeps the type and group only as ids, with no object references,
 * and ClientCommission1 and Client_Commission1 rows point back to it rather than to Client.
 */
using System;
using System.Collections.Generic;

namespace telmeRex.MSSQL.Models;

public partial class Client1
{
    public int Id { get; set; }

    public string OrganizationName { get; set; } = null!;

    public string? Address { get; set; }

    public string OGRN { get; set; } = null!;

    public string INN { get; set; } = null!;

    public string KPP { get; set; } = null!;

    public string Phone { get; set; } = null!;

    public bool IsDeleted { get; set; }

    public double CommissionMenu { get; set; }

    public double CommissionLunch { get; set; }

    public string LegalEntity { get; set; } = null!;

    public string? SettlementAccount { get; set; }

    public string? Contractor { get; set; }

    public string? BankBIK { get; set; }

    public string? CorrespondentAccount { get; set; }

    public string? BankName { get; set; }

    public string? Fax { get; set; }

    public short? ClinetTypeId { get; set; }

    public string? Name { get; set; }

    public Guid? CompanyId_1c { get; set; }

    public string? ShortName { get; set; }

    /// <summary>
    /// Nullable id only; there is no ClientGroup reference on this class.
    /// </summary>
    public int? ClientGroupId { get; set; }

    public decimal ClientCabinetPrice { get; set; }

    /// <summary>
    /// Each collection starts empty, so a new instance can be filled or enumerated without null
    /// checks.
    /// </summary>
    public virtual ICollection<CateringPoint1> CateringPoint1 { get; set; } = new HashSet<CateringPoint1>();

    public virtual ICollection<ClientCommission1> ClientCommission1 { get; set; } = new HashSet<ClientCommission1>();

    public virtual ICollection<Client_Commission1> Client_Commission1 { get; set; } = new HashSet<Client_Commission1>();

    public virtual ICollection<Compensation> Compensations { get; set; } = new HashSet<Compensation>();

    public virtual ICollection<Payment> Payments { get; set; } = new HashSet<Payment>();

    public virtual ICollection<Report1> Report1 { get; set; } = new HashSet<Report1>();
}
