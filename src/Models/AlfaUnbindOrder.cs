/*
 * Unbind request for one BindingCard, with its processing outcome, last activity time and creator;
 * BindingCard holds a single reference back, so each card has at most one such request.
 */
using System;

namespace telmeRex.MSSQL.Models;

public partial class AlfaUnbindOrder
{
    public int Id { get; set; }

    public int BindingCardId { get; set; }

    public string BindingId { get; set; } = null!;

    public bool IsProceeded { get; set; }

    public int? ErrorCode { get; set; }

    public string? ErrorMessage { get; set; }

    public DateTime? LastActivityDateUtc { get; set; }

    public DateTime CreatedUtc { get; set; }

    public int CreatedBy { get; set; }

    public virtual BindingCard BindingCard { get; set; } = null!;
}
