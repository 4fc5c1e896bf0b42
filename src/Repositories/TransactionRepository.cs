/*
 * Reads and writes Transaction rows through the Context inherited from GenericRepository, and
 * totals their amount columns per staff member over UTC date ranges. Save is the main write path:
 * it fills the derived fields of a new transaction from the catering point, the staff member,
 * stored procedures and the sibling repositories, then adds it and calls SaveChanges once. Refunds
 * (negative Sum with a parent) copy negated amounts from the parent found by
 * GetParentRefundTransaction and may shrink an unpaid Alfa order. GetOfflineTransactionSum
 * compares the staff member's remaining period balance with the latest CardMask chosen through
 * GetMasksAfterNewPeriodOrBalanceChange and GetLastBalanceChangeDate. Sync paging and its total
 * count share the private SelectTransactionsAfterAsync query so both see the same rows.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Helpers;
using telmeRex.MSSQL.Interfaces;
using telmeRex.MSSQL.Models;
using telmeRex.Utils;
using ClientEvent = telmeRex.Shared.Enums.ClientEvent;
using SqlDbType = System.Data.SqlDbType;

namespace telmeRex.MSSQL.Repositories;

/// <summary>
/// The DbFactory goes to the base class; the other five repositories are kept in fields for
/// commission, binding card, Alfa order and staff lookups made from Save and
/// GetOfflineTransactionSum.
/// </summary>
public class TransactionRepository(
    DbFactory dbFactory,
    ClientCommissionRepository clientCommissionRepository,
    BindingCardsRepository bindingCardsRepository,
    AlfaRepository alfaRepository,
    ClientRepository clientRepository,
    StaffRepository staffRepository) : GenericRepository(dbFactory), ITransactionRepository
{
    private readonly ClientCommissionRepository _clientCommissionRepository = clientCommissionRepository;
    private readonly BindingCardsRepository _bindingCardsRepository = bindingCardsRepository;
    private readonly AlfaRepository _alfaRepository = alfaRepository;
    private readonly ClientRepository _clientRepository = clientRepository;
    private readonly StaffRepository _staffRepository = staffRepository;

    /// <summary>
    /// Both range ends are inclusive; the total is computed by the database and matches
    /// GetTransactionsSumInPeriod for the same arguments.
    /// </summary>
    public decimal GetTransactionSumInPeriod(int staffId, DateTime periodStartUtc, DateTime periodEndUtc) =>
        Context.Transaction
            .Where(t => t.DateTimeUtc >= periodStartUtc && t.DateTimeUtc <= periodEndUtc && t.StaffId == staffId)
            .Sum(t => t.Sum);

    /// <summary>
    /// Loads the matching rows in one query and adds up five columns in a single pass; the Sum
    /// total is returned and the other four go out through the out parameters, each left at 0 when
    /// no row matches.
    /// </summary>
    public decimal GetTransactionsSumsInPeriod(int staffId, DateTime dateFromUtc, DateTime dateToUtc,
        out decimal spentCompensationSum, out decimal spentAccumulatedCompensationSum, out decimal spentSurchargeSum,
        out decimal spentPurseSum)
    {
        var transactions = Context.Transaction
            .Where(tr => tr.StaffId == staffId) 
            .Where(tr => tr.DateTimeUtc >= dateFromUtc && tr.DateTimeUtc <= dateToUtc)
            .ToArray();
        var spentTransactionSum = 0m;
        spentCompensationSum = 0m;
        spentAccumulatedCompensationSum = 0m;
        spentSurchargeSum = 0m;
        spentPurseSum = 0m;

        foreach (var transaction in transactions)
        {
            spentTransactionSum += transaction.Sum;
            spentCompensationSum += transaction.CompensationSum;
            spentAccumulatedCompensationSum += transaction.AccumulatedCompensationSum;
            spentSurchargeSum += transaction.SurchargeSum;
            spentPurseSum += transaction.PurseSum;
        }

        return spentTransactionSum;
    }

    /// <summary>
    /// Returns how much of the staff member's remaining period balance lies above the balance
    /// recorded on the latest qualifying card mask, or 0 when there is no such mask or its balance
    /// is not lower. Example: limit 1000, spent 300, so current balance 700; mask SumKop 50000
    /// gives 500, minus its transaction Sum 100 gives 400, so the result is 300.
    /// </summary>
    public decimal GetOfflineTransactionSum(Staff staff, DateTime dateUtc)
    {
        var currentLimit = _staffRepository.GetCurrentLimit(staff, dateUtc);
        var chargeRule = _staffRepository.GetChargeRule(staff);
        var result = 0m;
        // The period start comes from the local form of dateUtc, and spending is summed from that
        // start up to dateUtc inclusive.
        var periodStartUtc = CardUtil.GetPeriodStartUtc(chargeRule, dateUtc.ToLocalTime());
        var periodSpentsSum = GetTransactionsSumInPeriod(staff.Id, periodStartUtc, dateUtc);
        var bindCardsMask = GetMasksAfterNewPeriodOrBalanceChange(staff, periodStartUtc);

        if (bindCardsMask != null)
        {
            var cardCurrentBalance = currentLimit - periodSpentsSum;
            // SumKop is held in hundredths and cast to decimal before dividing, so 50000 becomes
            // 500.00 with no integer truncation.
            var bindedCardDequeeBalance = (decimal)bindCardsMask.SumKop / 100;
            // A mask whose transaction is filled counts as the full limit; with limit 1000 and
            // spent 300 the mask balance becomes 1000 minus its transaction Sum, so a 100
            // transaction gives 900 and the result stays 0 because 700 is lower.
            if (bindCardsMask.TransactionId != null && bindCardsMask.Transaction.IsFilled)
                bindedCardDequeeBalance = currentLimit;

            var bindedCardBalance = bindedCardDequeeBalance - (bindCardsMask.TransactionId == null
                ? 0
                : bindCardsMask.Transaction.Sum);
            if (cardCurrentBalance > bindedCardBalance)
                result = cardCurrentBalance - bindedCardBalance;
        }

        return result;
    }

    /// <summary>
    /// Returns an untracked, still composable query with both ends inclusive;
    /// GetTransactionsSumInPeriod and its async form sum over it.
    /// </summary>
    public IQueryable<Transaction> GetTransactionsInPeriod(int staffId, DateTime dateFromUtc, DateTime dateToUtc) =>
        Context.Transaction.AsNoTracking()
            .Where(tr =>
                tr.StaffId == staffId &&
                tr.DateTimeUtc >= dateFromUtc &&
                tr.DateTimeUtc <= dateToUtc);
     
    
    public Task<Transaction[]> SelectTransactionsByPeriodAsync(int staffId, DateTime fromUtc, DateTime toUtc) =>
        Context.Transaction.AsNoTracking()
            .Where(t => t.StaffId == staffId && t.DateTimeUtc >= fromUtc && t.DateTimeUtc <= toUtc)
            .ToArrayAsync();
    

    /// <summary>
    /// Pages are cut by SkipTake from page and batchSize over the base query, whose DateUpdatedUtc
    /// ordering fixes the order rows come in.
    /// </summary>
    public Task<Transaction[]> SelectTransactionsAfterAsync(DateTime fromUtc, int page, int batchSize) =>
        SelectTransactionsAfterAsync(fromUtc).SkipTake(page, batchSize).ToArrayAsync();

    /// <summary>
    /// Counts with the same filter as the paged method, so the total agrees with the pages it
    /// returns.
    /// </summary>
    public Task<int> ReadTotalCountAsync(DateTime fromUtc) => SelectTransactionsAfterAsync(fromUtc).CountAsync();

    /// <summary>
    /// Keeps rows updated strictly after fromUtc. Because &amp;&amp; binds tighter than ||, a row
    /// passes the type test if it is not one of the four fill-card types, or if it has a CreatedBy
    /// and no OrderStaffs. Rows with a ParentTransactionId pass only when their Sum is positive.
    /// OrderStaffs are included for the callers.
    /// </summary>
    private IQueryable<Transaction> SelectTransactionsAfterAsync(DateTime fromUtc) =>
        Context.Transaction
            .AsNoTracking()
            .Include(t => t.OrderStaffs)
            .OrderBy(t => t.DateUpdatedUtc)
            .Where(t => t.DateUpdatedUtc > fromUtc
                        && (t.Type != (int)ClientEvent.GetFillCard
                            && t.Type != (int)ClientEvent.CancelFillCard
                            && t.Type != (int)ClientEvent.CancelFillCardB
                            && t.Type != (int)ClientEvent.GetFillCardB
                            || t.CreatedBy != null
                            && (t.OrderStaffs == null || t.OrderStaffs.Count == 0))
                        && (t.ParentTransactionId == null || t.Sum > 0));

    public decimal GetTransactionsSumInPeriod(int staffId, DateTime dateFromUtc, DateTime dateToUtc) =>
        GetTransactionsInPeriod(staffId, dateFromUtc, dateToUtc).Sum(tr => tr.Sum);

    public Task<decimal> GetTransactionsSumInPeriodAsync(int staffId, DateTime dateFromUtc, DateTime dateToUtc) =>
        GetTransactionsInPeriod(staffId, dateFromUtc, dateToUtc).SumAsync(x => x.Sum);

    /// <summary>
    /// Picks the newest CardMask of the staff member whose FillDateTime is after the last balance
    /// change (or after the period start when there was none), dated at or after the period start,
    /// whose uncommitted transaction, if any, did not end in ClientError or Error, and that is not
    /// tied to the parent of the latest transaction in the period; null when nothing matches.
    /// </summary>
    private CardMask GetMasksAfterNewPeriodOrBalanceChange(Staff staff, DateTime? periodStartUtc)
    {
        var lastBalanceChangeDate = periodStartUtc.HasValue ? GetLastBalanceChangeDate(staff, periodStartUtc.Value) : null;
        // The latest transaction is ordered by DateTimeUtc and then DateCreatedUtc, so of two rows
        // with the same time the most recently created wins.
        var lastTransactionInPeriod = Context.Transaction
            .Where(t => t.StaffId == staff.Id && t.DateTimeUtc > periodStartUtc)
            .OrderByDescending(t => t.DateTimeUtc)
            .ThenByDescending(t => t.DateCreatedUtc)
            .FirstOrDefault();
        // Only this parent id is excluded; when the latest transaction has no parent, the last
        // condition lets every mask through.
        var parentTransactionId = lastTransactionInPeriod?.ParentTransactionId;
        return Context.CardMask
            .Include(cm => cm.Transaction)
            .Where(cm => cm.StaffId == staff.Id
                         && (lastBalanceChangeDate == null
                                ? cm.FillDateTime > periodStartUtc
                                : cm.FillDateTime > lastBalanceChangeDate)
                         && (periodStartUtc == null || cm.DateTimeUtc >= periodStartUtc)
                         && (cm.UncommitedTransactionId == null ||
                             (cm.UncommitedTransaction.Error != (int)ClientEvent.ClientError &&
                              cm.UncommitedTransaction.Error != (int)ClientEvent.Error))
                         && (parentTransactionId == null || cm.TransactionId != parentTransactionId))
            .OrderByDescending(cm => cm.DateTimeUtc)
            .FirstOrDefault();
    }

    /// <summary>
    /// Searches StaffHistory after the period start in two steps. First it finds the newest row
    /// whose limit, Fizik flag, Compensation or AccumulatedCompensationSum differs from the staff
    /// member's current values. Then it takes the earliest later row whose limit equals the current
    /// one (or where the flag, Compensation or accumulated sum differ). It returns that date, else
    /// the first date, else null.
    /// </summary>
    private DateTime? GetLastBalanceChangeDate(Staff staff, DateTime periodStartUtc)
    {
        var prevBalanceChangeDate = Context.StaffHistory
            .Where(sh => sh.StaffId == staff.Id && sh.ChandedDateUtc > periodStartUtc 
                                                && ((!staff.IsFizik && sh.MaxBalance != staff.MaxBalance)
                                                    || (staff.IsFizik && sh.FizikLimit != staff.FizikLimit)
                                                    || staff.IsFizik != sh.IsFizik
                                                    || sh.Compensation != staff.Compensation
                                                    || sh.AccumulatedCompensationSum != staff.AccumulatedCompensationSum))
            .Select(sh => sh.ChandedDateUtc)
            .OrderByDescending(du => du)
            .FirstOrDefault();
        // FirstOrDefault gives DateTime.MinValue when no row matches, which lies below the range
        // of SQL Server datetime; it is swapped for SqlDateTime.MinValue so the second query can
        // send it as a parameter, and turned back into null at the end.
        if (prevBalanceChangeDate == DateTime.MinValue) prevBalanceChangeDate = SqlDateTime.MinValue.Value;
        var lastBalanceChangeDate = Context.StaffHistory
            .Where(sh => sh.StaffId == staff.Id && sh.ChandedDateUtc > periodStartUtc
                                                && sh.ChandedDateUtc > prevBalanceChangeDate
                                                && ((!staff.IsFizik && sh.MaxBalance == staff.MaxBalance)
                                                    || (staff.IsFizik && sh.FizikLimit == staff.FizikLimit)
                                                    || staff.IsFizik != sh.IsFizik
                                                    || sh.Compensation != staff.Compensation
                                                    || sh.AccumulatedCompensationSum != staff.AccumulatedCompensationSum))
            .Select(sh => sh.ChandedDateUtc)
            .OrderBy(du => du)
            .FirstOrDefault();
        // A default value here means the second query found no row.
        if (lastBalanceChangeDate != default) return lastBalanceChangeDate;
        return prevBalanceChangeDate != SqlDateTime.MinValue.Value ? prevBalanceChangeDate : null;
    }

    /// <summary>
    /// Runs the GetTransactionsForStaff procedure with paging; a null type is sent as DBNull.
    /// </summary>
    public IEnumerable<GetTransactionsForStaffResult> GetTransactionsForStaff(string username,
        int page, int limit, int? type, out int totalCount)
    {
        totalCount = 0;
        var pageParameter = new SqlParameter("page", page);
        var limitParameter = new SqlParameter("limit", limit);
        var usernameParameter = new SqlParameter("username", username);
        var typeParameter = new SqlParameter("type", SqlDbType.Int)
        {
            Value = (object)type ?? DBNull.Value
        };
        var totalCountParameter = new SqlParameter
        {
            ParameterName = "totalCount",
            DbType = System.Data.DbType.Int32,
            Direction = System.Data.ParameterDirection.Output
        };
        var result = Context.GetTransactionsForStaff
            .FromSqlRaw("EXECUTE [dbo].[GetTransactionsForStaff] @page, @limit, @username, @type, @totalCount OUT",
                pageParameter, limitParameter, usernameParameter, typeParameter, totalCountParameter)
            .ToArray();
        // The output parameter is read only after ToArray has run the command; before that it
        // holds no value.
        totalCount = (int)totalCountParameter.Value;
        return result;
    }

    /// <summary>
    /// Fills the derived fields of a new transaction in a fixed order, since later steps read
    /// values set by earlier ones, then inserts it and saves once.
    /// </summary>
    public void Save(Transaction transaction)
    {
        var cateringPoint = Context.CateringPoint
            .Include(c => c.Client)
            .FirstOrDefault(cp => cp.Id == transaction.CateringPointId);
        // Tax is 0 when no catering point is found.
        transaction.TaxSum = cateringPoint?.Client.CalcTaxSum(transaction.Sum) ?? 0;
        if (cateringPoint != null && cateringPoint.IsLineCookActive && cateringPoint.DeliveryLineCookStartTime != null)
        {
            // The original local time, with milliseconds, is kept in Comment before DateTimeUtc is
            // moved.
            transaction.Comment = transaction.DateTimeUtc.ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss.fff");
            // The line-cook start time is converted to a UTC time of day. Example with a 06:00
            // start: a 03:10 transaction on day D moves to 06:00 on day D-1, and a 07:00 one moves
            // to 06:00 on day D.
            var lineCookStartTimeUtc = ((TimeSpan)cateringPoint.DeliveryLineCookStartTime).ToUniversalTime();
            if (transaction.DateTimeUtc.TimeOfDay < lineCookStartTimeUtc)
                transaction.DateTimeUtc = transaction.DateTimeUtc.Date.AddDays(-1).Add(lineCookStartTimeUtc);
            else
                transaction.DateTimeUtc = transaction.DateTimeUtc.Date.Add(lineCookStartTimeUtc);
        }


        // The commission is looked up for the shifted DateTimeUtc and divided by 100: 2.5 becomes
        // 0.025, so a Sum of 400 gives Commission 10.
        var commissionPercents = _clientCommissionRepository.GetCurrentCommission(cateringPoint.ClientId,
            transaction.DateTimeUtc, transaction.Type, transaction.ClientId) / 100;
        transaction.Commission = transaction.Sum * commissionPercents;

        var staff = Context.Staff
            .Include(s => s.Client).ThenInclude(c => c.AccessibleArea_Client)
            .FirstOrDefault(s => s.Id == transaction.StaffId);
        // Uses the first accessible area linked to the staff member's client, or DBNull when there
        // is none.
        var staffAclAreaId = staff?.Client?.AccessibleArea_Client.FirstOrDefault()?.AccessibleAreaId;
        var accessibleAreaIdParameter = new SqlParameter("accessibleAreaId", SqlDbType.Int)
        {
            Value = (object)staffAclAreaId ?? DBNull.Value
        };
        var accessibleAreaAncestor = Context.GetAccessibleAreaAncestor.FromSqlRaw(
                "EXECUTE [dbo].[GetAccessibleAreaAncestor] @accessibleAreaId", accessibleAreaIdParameter)
            .ToList();
        // First throws when the procedure returns no rows.
        transaction.AccessibleAreaId = accessibleAreaAncestor.First().Id;

        var bindingCard = _bindingCardsRepository.GetFirstNotDeletedCard(staff.Id);
        // A refund takes its split from the parent found by id or by device id, with each amount
        // negated; AccumulatedCompensationSum is not copied.
        if (transaction.Sum < 0 && transaction.ParentTransactionId != null)
        {
            var parentTransactionId = (long)transaction.ParentTransactionId;
            var parentRefundTransaction = GetParentRefundTransaction(parentTransactionId, transaction.Sum,
                transaction.DeviceId);
            if (parentRefundTransaction == null)
                throw new ArgumentException("No parent transaction find", nameof(Transaction.ParentTransactionId));

            transaction.CompensationSum = -parentRefundTransaction.CompensationSum;
            transaction.SurchargeSum = -parentRefundTransaction.SurchargeSum;
            transaction.PurseSum = -parentRefundTransaction.PurseSum;
        }
        else
        {
            // Otherwise the procedure gives the surcharge and the rest of Sum is compensation: Sum
            // 500 and surcharge 120 give CompensationSum 380. For accumulated compensation where
            // MaxBalance equals Compensation and the transaction predates the current period
            // (taken from DateCreatedUtc), the surcharge goes to FutureCompensationSum instead.
            var surchargeSum = CalculateSurcharge(transaction);
            var periodStartUtc = CardUtil.GetPeriodStartUtc(staff.ChargeRuleEnum, transaction.DateCreatedUtc.ToLocalTime());
            if (staff.IsCompensationAccumulated
                && staff.MaxBalance == staff.Compensation
                && transaction.DateTimeUtc < periodStartUtc)
                transaction.FutureCompensationSum = surchargeSum;
            else
                transaction.SurchargeSum = surchargeSum;

            transaction.CompensationSum = transaction.Sum - surchargeSum;
            // The purse covers the surcharge only for Fizik staff who have a binding card.
            if (transaction.SurchargeSum != 0 && staff.IsFizik && bindingCard != null)
                transaction.PurseSum = transaction.SurchargeSum;
        }

        // The compensation period is derived from the current time and the staff member's
        // CompensationRuleId read as a ChargeRule.
        CalculatedPeriod compensationPeriod = CalculatedPeriod.GetPeriodByRuleWithTimeUtc(NDateTime.Now, (ChargeRule)staff.CompensationRuleId);
        // A back-dated transaction, dated inside the accumulation window before the last
        // accumulated change and before the current compensation period but created after that
        // change, is taken off the staff member's accumulated balance. Staff is loaded with
        // tracking, so the SaveChanges below stores this.
        if (staff.AccumulatedCompensationStartDateUtc != null &&
            transaction.DateTimeUtc >= staff.AccumulatedCompensationStartDateUtc &&
            transaction.DateTimeUtc < staff.AccumulatedCompensationChangedUtc &&
            transaction.DateTimeUtc < compensationPeriod.Start &&
            transaction.DateCreatedUtc > staff.AccumulatedCompensationChangedUtc)
        {
            staff.AccumulatedCompensationSum -= transaction.CompensationSum;
            staff.AccumulatedCompensationChangedUtc = NDateTime.UtcNow;
        }




        // An Alfa order is added only when the purse part is positive.
        if (transaction.SurchargeSum != 0 && staff.IsFizik && bindingCard != null && transaction.PurseSum > 0)
        {
            _alfaRepository.AddAlfaOrder(transaction);
        }

        if (transaction.PurseSum < 0 && transaction.ParentTransactionId != null)
        {
            // Without a DeviceTransactionId the ParentTransactionId is taken as the parent's own
            // Id; otherwise it is looked up as a device-local id on the same device.
            var parentTranId =
                transaction.DeviceTransactionId == null
                ? transaction.ParentTransactionId
                : Context.Transaction
                    .FirstOrDefault(t => t.DeviceTransactionId == transaction.ParentTransactionId
                        && t.DeviceId == transaction.DeviceId)?.Id;
            if (parentTranId != null)
            {
                var alfaOrder = _alfaRepository.GetAlfaOrderByTransactionId((long)parentTranId);
                if (alfaOrder != null && !alfaOrder.IsPaid)
                {
                    // Amount is kept in hundredths: a PurseSum of -150.25 lowers it by 15025. At
                    // exactly zero the order is marked Reversed, and the parent's cart items are
                    // flagged deleted.
                    alfaOrder.Amount += (long)(transaction.PurseSum * 100);
                    if (alfaOrder.Amount == 0)
                        alfaOrder.ProceedTypeId = (short)OlAlfaOrderState.Reversed;

                    foreach (var alfaCartItem in alfaOrder.AlfaOrder_Bundle.AlfaBundle.AlfaBundle_CartItem
                                 .Select(at => at.AlfaCartItem)
                                 .Where(ai => ai.TransactionId == parentTranId))
                        alfaCartItem.IsDeleted = true;

                }
            }
        }

        int? priceChangeClientId = null;
        // For transactions dated before the catering point's last change, the client of the newest
        // history row at or before the transaction time sets the restaurant report; with no such
        // row the current client is used.
        if (transaction.DateTimeUtc < cateringPoint.ChangedDateUtc)
            priceChangeClientId = Context.CateringPointHistory
                .Where(ch => ch.CateringPointId == cateringPoint.Id && ch.ChangedDateUtc <= transaction.DateTimeUtc)
                .OrderBy(ch => ch.ChangedDateUtc)
                .LastOrDefault()?.ClientId;
        // The organisation report comes from the staff member's client; when the restaurant period
        // ends in another month, the later organisation report returned through the out parameter
        // replaces it.
        var foodServicePeriod = GetReportingPeriodByTime(staff.ClientId, transaction.DateTimeUtc);
        var restaurantPeriod = GetRestaurantReportingPeriodByTime(priceChangeClientId ?? cateringPoint.ClientId,
            transaction.DateTimeUtc, foodServicePeriod, out var newRestaurantReport);
        transaction.OrganisationReportId = (newRestaurantReport ?? foodServicePeriod)?.Id;
        transaction.RestourantReportId = restaurantPeriod?.Id;

        var pr = Context.PaymentRelation.FirstOrDefault(pr =>
            pr.CateringPointId == transaction.CateringPointId && pr.OrganisationId == transaction.ClientId &&
            !pr.IsDeleted);
        // Without an active payment relation the type is PaymentRelationType.None.
        transaction.PaymentRelationType = pr?.Type ?? (short)PaymentRelationType.None;
        
        // Tax on compensation is computed last because CompensationSum is only settled above.
        transaction.CompensationTaxSum = cateringPoint?.Client.CalcTaxSum(transaction.CompensationSum) ?? 0;
        Add(transaction);
        Context.SaveChanges();
    }

    /// <summary>
    /// Runs the GetSurchargeSum procedure with restaurant, product type and client product type
    /// sent as null, and reads the decimal(19,4) output after the command has run.
    /// </summary>
    public decimal CalculateSurcharge(Transaction transaction)
    {
        var transactionDateUtcParameter = new SqlParameter("transactionDateUtc", SqlDbType.DateTime)
        {
            Value = transaction.DateTimeUtc
        };
        var createdDateUtcParameter = new SqlParameter("createdDateUtc", SqlDbType.DateTime)
        {
            Value = transaction.DateCreatedUtc
        };
        var staffIdParameter = new SqlParameter("staffId", SqlDbType.Int)
        {
            Value = transaction.StaffId
        };
        var transactionSumParameter = new SqlParameter("transactionSum", SqlDbType.Decimal)
        {
            Value = transaction.Sum,
            Precision = 19,
            Scale = 4
        };
        var restaurantIdParameter = new SqlParameter("restaurantId", SqlDbType.Int)
        {
            Value = DBNull.Value,
            IsNullable = true
        };
        var productTypeIdParameter = new SqlParameter("productTypeId", SqlDbType.SmallInt)
        {
            Value = DBNull.Value,
            IsNullable = true
        };
        var clientProductTypeParameter = new SqlParameter("clientProductType", SqlDbType.SmallInt)
        {
            Value = DBNull.Value,
            IsNullable = true
        };
        var surchargeSumParameter = new SqlParameter("surchargeSum", SqlDbType.Decimal)
        {
            Value = 0.0000,
            Direction = System.Data.ParameterDirection.Output,
            Precision = 19,
            Scale = 4
        };

        Context.Database.ExecuteSqlRaw(
            "EXECUTE [dbo].[GetSurchargeSum] @transactionDateUtc, @createdDateUtc, @staffId," +
            "@transactionSum, @restaurantId, @productTypeId, @clientProductType, @surchargeSum OUTPUT",
            transactionDateUtcParameter, createdDateUtcParameter, staffIdParameter,
            transactionSumParameter, restaurantIdParameter, productTypeIdParameter, clientProductTypeParameter,
            surchargeSumParameter);

        return Convert.ToDecimal(surchargeSumParameter.Value);
    }

    /// <summary>
    /// Takes an open report of the client whose period contains the local date of the transaction;
    /// else the earliest open report; null when the client has none.
    /// </summary>
    private Report GetReportingPeriodByTime(int clientId, DateTime transactionTimeUtc)
    {
        var transactionTime = transactionTimeUtc.ToLocalTime().Date;
        var result = Context.Report
            .FirstOrDefault(r => r.ClientId == clientId
                && !r.CloseDate.HasValue
                && r.PeriodStart <= transactionTime
                && transactionTime <= r.PeriodEnd);
        if (result == null)
            result = Context.Report
                .Where(r => r.ClientId == clientId && !r.CloseDate.HasValue)
                .OrderBy(r => r.PeriodStart)
                .FirstOrDefault();
        return result;
    }

    /// <summary>
    /// Among the restaurant client's open reports, picks the earliest ending one in the same month
    /// as the organisation report's end that contains the transaction date, else the earliest
    /// ending on or after that end. Example: organisation report ending in month M and restaurant
    /// report ending in month M+1 make the month differ, so the next open organisation report
    /// starting after M's end and ending no later than the restaurant report is sent back through
    /// newOrganisationReport.
    /// </summary>
    private Report GetRestaurantReportingPeriodByTime(int restaurantClientId, DateTime transactionTimeUtc,
        Report organisationReport, out Report newOrganisationReport)
    {
        newOrganisationReport = null;
        // Without an organisation report, no restaurant report is looked up and the out value
        // stays null.
        if (organisationReport == null) return null;
        var transactionDate = transactionTimeUtc.ToLocalTime().Date;
        var reports = Context.Report
            .Where(r => r.ClientId == restaurantClientId && !r.CloseDate.HasValue);
        var ownPeriod = reports
            .Where(r => organisationReport.PeriodEnd.Month == r.PeriodEnd.Month
                        && transactionDate >= r.PeriodStart && transactionDate <= r.PeriodEnd)
            .OrderBy(r => r.PeriodEnd)
            .FirstOrDefault();
        if (ownPeriod == null)
            ownPeriod = reports
                .Where(r => organisationReport.PeriodEnd <= r.PeriodEnd)
                .OrderBy(r => r.PeriodEnd)
                .FirstOrDefault();
        if (ownPeriod == null) return null;
        if (ownPeriod.PeriodEnd.Month != organisationReport.PeriodEnd.Month)
            newOrganisationReport = Context.Report.Where(r =>
                    r.ClientId == organisationReport.ClientId && !r.CloseDate.HasValue &&
                    r.PeriodEnd <= ownPeriod.PeriodEnd && r.PeriodStart > organisationReport.PeriodEnd)
                .OrderBy(r => r.PeriodEnd)
                .FirstOrDefault();
        return ownPeriod;
    }

    /// <summary>
    /// Leaves out the four fill-card event types, so only other spending is totalled.
    /// </summary>
    public decimal GetTransactionsSumInPeriodNotDelivery(int staffId, DateTime dateFromUtc, DateTime dateToUtc) =>
        Context.Transaction
            .Where(tr => tr.StaffId == staffId && tr.DateTimeUtc >= dateFromUtc && tr.DateTimeUtc <= dateToUtc 
                && tr.Type != (int)ClientEvent.GetFillCard && tr.Type != (int)ClientEvent.CancelFillCard && tr.Type != (int)ClientEvent.GetFillCardB && tr.Type != (int)ClientEvent.CancelFillCardB)
            .Sum(tr => tr.Sum);

    public decimal GetTransactionSurchargeSumInPeriod(int staffId, DateTime periodStartUtc, DateTime periodEndUtc) =>
        Context.Transaction
            .Where(t => t.DateTimeUtc >= periodStartUtc && t.DateTimeUtc <= periodEndUtc && t.StaffId == staffId)
            .Sum(t => t.SurchargeSum);

    /// <summary>
    /// Totals the same rows as GetTransactionsSumInPeriod.
    /// </summary>
    public decimal GetSpentTransactionsSum(int staffId, DateTime dateFromUtc, DateTime dateToUtc)
    {
        var transactions = Context.Transaction
            .Where(tr => tr.StaffId == staffId)
            .Where(tr => tr.DateTimeUtc >= dateFromUtc && tr.DateTimeUtc <= dateToUtc);
        return transactions?.Sum(tr => tr.Sum) ?? 0;
    }

    /// <summary>
    /// Looks up the parent by primary Id first, then by device-local id on the same device with Sum
    /// equal to the refund's absolute value: a refund of -250 matches a parent of 250.
    /// </summary>
    public Transaction GetParentRefundTransaction(long parentTransactionId,
        decimal transactionSum, string transactionDeviceId)
    {
        var parentTransaction = Context.Transaction
            .FirstOrDefault(t => t.Id == parentTransactionId);
        return parentTransaction ?? Context.Transaction.FirstOrDefault(t =>
            t.DeviceTransactionId == parentTransactionId 
            && t.DeviceId == transactionDeviceId && t.Sum == Math.Abs(transactionSum));
    }

    public decimal GetTransactionCompensatedSum(int staffId, DateTime dateFromUtc, DateTime dateToUtc) =>
        Context.Transaction
            .Where(t => t.DateTimeUtc >= dateFromUtc && t.DateTimeUtc <= dateToUtc && t.StaffId == staffId)
            .Sum(tr => tr.CompensationSum);

    public async Task<decimal> GetTransactionCompensatedSumAsync(int staffId, DateTime dateFromUtc, DateTime dateToUtc) =>
        await Context.Transaction
            .Where(t => t.DateTimeUtc >= dateFromUtc && t.DateTimeUtc <= dateToUtc && t.StaffId == staffId)
            .SumAsync(tr => tr.CompensationSum);

    /// <summary>
    /// A null id returns null without a query; otherwise the first child with a negative Sum counts
    /// as the cancellation.
    /// </summary>
    public async Task<Transaction> FindCancellationTransactionAsync(long? transactionId)
    {
        if (!transactionId.HasValue) 
            return null;
        
        return await Context.Transaction.AsNoTracking()
            .FirstOrDefaultAsync(t => t.ParentTransactionId == transactionId && t.Sum < 0);
    }

    /// <summary>
    /// Returns every negative child of any of the given ids, sent to the database as one query.
    /// </summary>
    public async Task<Transaction[]> FindCancellationTransactionsAsync(long[] transactionIds)
    {
        return await Context.Transaction.AsNoTracking()
            .Where(t => t.ParentTransactionId.HasValue &&
                        transactionIds.Contains((long)t.ParentTransactionId) &&
                        t.Sum < 0).ToArrayAsync();
    }

    /// <summary>
    /// Tracked query with CateringPoint included; a row passes when an enabled flag's column is
    /// non-zero, so with both flags false no row passes.
    /// </summary>
    public IQueryable<Transaction> GetTransactionsInPeriodFiltered(int staffId, DateTime dateFromUtc, DateTime dateToUtc,
        bool withCompensation = true, bool withPurseSum = true) =>
        Context.Transaction.Include(t => t.CateringPoint)
            .Where(tr =>
                tr.StaffId == staffId &&
                tr.DateTimeUtc >= dateFromUtc &&
                tr.DateTimeUtc <= dateToUtc &&
                (withCompensation && tr.CompensationSum != 0 || withPurseSum && tr.PurseSum != 0));

    /// <summary>
    /// Projects PurseSum before summing; the result equals summing it directly.
    /// </summary>
    public decimal GetTransactionPurseSumInPeriod(int staffId, DateTime periodStartUtc, DateTime periodEndUtc) =>
        Context.Transaction
            .Where(t => t.DateTimeUtc >= periodStartUtc && t.DateTimeUtc <= periodEndUtc && t.StaffId == staffId)
            .Select(t => t.PurseSum)
            .Sum();

    public Task<decimal> GetTransactionPurseSumInPeriodAsync(int staffId, DateTime periodStartUtc, DateTime periodEndUtc) =>
        Context.Transaction.AsNoTracking()
            .Where(t => t.DateTimeUtc >= periodStartUtc && t.DateTimeUtc <= periodEndUtc && t.StaffId == staffId)
            .SumAsync(t => t.PurseSum);

    public Task<decimal> GetTransactionAccumulatedSumInPeriodAsync(int staffId, DateTime periodStartUtc, DateTime periodEndUtc) =>
        Context.Transaction.AsNoTracking()
            .Where(t => t.DateTimeUtc >= periodStartUtc && t.DateTimeUtc <= periodEndUtc && t.StaffId == staffId)
            .SumAsync(t => t.AccumulatedCompensationSum);

    /// <summary>
    /// Unlike the other period methods the end is exclusive. Grouping by StaffId yields a single
    /// group, and an empty range gives a new empty summary instead of null.
    /// </summary>
    public async Task<TransactionPeriodSummary> GetTransactionPeriodSummary(int staffId, DateTime dateFromUtc, DateTime dateToUtc) =>
        await Context.Transaction.AsNoTracking()
            .Where(tr =>
                tr.StaffId == staffId &&
                tr.DateTimeUtc >= dateFromUtc &&
                tr.DateTimeUtc < dateToUtc)
            .GroupBy(x => new { x.StaffId })
            .Select(g => new TransactionPeriodSummary()
                   {
                       TotalSum = g.Sum(t => t.Sum),
                       TotalPurseSum = g.Sum(t => t.PurseSum),
                       TotalCompensationSum = g.Sum(t => t.CompensationSum),
                   }).FirstOrDefaultAsync() ?? new TransactionPeriodSummary();
}
