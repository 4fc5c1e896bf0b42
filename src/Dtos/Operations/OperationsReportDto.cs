/*
 * Top-level row of the operations report; the mapper sets the catering point, order or transaction
 * part to null when the stored report has no such link.
 */
namespace telmeRex.MSSQL.Dtos.Operations;

public class OperationsReportDto
{
    public int Id { get; set; }

    public int StaffId { get; set; }

    public DateTime DateTimeUtc { get; set; }

    public decimal Sum { get; set; }

    public CateringPointDto CateringPoint { get; set; }

    public OrderStaffDto OrderStaff { get; set; }

    public TransactionDto Transaction { get; set; }
}
