/*
 * Turns a query of stored operation reports into report DTOs without running it. The Select stays
 * on the IQueryable, so the query provider translates the projection, nested objects included.
 * Nothing is read until the caller enumerates the result. Callers can still add filters, ordering
 * or paging to the returned query before they read it.
 */
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Dtos.Operations;

public static class ReportMapper
{
    /// <summary>
    /// Extension method: call it as reports.MapOperationsReportToDto() on any OperationsReport
    /// query.
    /// </summary>
    public static IQueryable<OperationsReportDto> MapOperationsReportToDto(this IQueryable<OperationsReport> reports)
    {
        // Each optional navigation, meaning the catering point, order or transaction, is checked
        // for null and maps to a null part when absent. LegalEntity, Inn and Ogrn are each null
        // when the point has no client. Dishes takes the order's menu entries with IsDeleted false
        // and copies the name, weight and price from each entry's Dish, plus the entry's own
        // count.
        return reports.Select(or => new OperationsReportDto { 
            Id = or.Id,
            DateTimeUtc = or.DateTimeUtc,
            Sum = or.Sum,
            StaffId = or.StaffId,

            CateringPoint = or.CateringPoint != null ? new CateringPointDto {
                Id = or.CateringPoint.Id,
                Name = or.CateringPoint.Name,
                Address = or.CateringPoint.Address,
                LegalEntity = or.CateringPoint.Client != null ? or.CateringPoint.Client.LegalEntity : null,
                Inn = or.CateringPoint.Client != null ? or.CateringPoint.Client.INN : null,
                Ogrn = or.CateringPoint.Client != null ? or.CateringPoint.Client.OGRN : null,
                TimeZone = or.CateringPoint.City.TimeZone
            } : null,

            OrderStaff = or.OrderStaff != null ? new OrderStaffDto {
                Id = or.OrderStaff.Id,
                Discount = or.OrderStaff.DiscountSum,
                Status = or.OrderStaff.Status,
                OrderTimeUtc = or.OrderStaff.OrderTimeUtc,
                EstimatedDeliveryOrderDateTimeUtc = or.OrderStaff.EstimatedDeliveryOrderDateTimeUtc,
                DeliveryAddress = or.OrderStaff.DeliveryAddress,
                Entrance = or.OrderStaff.Entrance,
                Floor = or.OrderStaff.Floor,
                Apartment = or.OrderStaff.Apartment,
                Dishes = or.OrderStaff.OrderStaffMenus.Where(osm => !osm.IsDeleted).Select(dish => new DishDto {
                    Name = dish.Dish.DishName,
                    Count = dish.DishCount,
                    Weight = dish.Dish.DishWeight,
                    Price = dish.Dish.Price
                }),
                Type = or.OrderStaff.Type
            } : null,

            Transaction = or.Transaction != null ? new TransactionDto {
                Id = or.Transaction.Id,
                CompensationSum = or.Transaction.CompensationSum,
                PurseSum = or.Transaction.PurseSum,
                SurchargeSum = or.Transaction.SurchargeSum
            } : null
        });
    }
}
