/*
 * Stores and queries Alfa payment orders for staff members, along with their history rows,
 * bundles, cart items, card bindings, unbind orders and refund orders, using the context from the
 * base repository. AddAlfaOrder is the main write path. It either grows the newest open order for
 * the staff member or creates a new one through Add. In both cases it attaches a bundle and a cart
 * item built from the catering point's client data. The debt methods run the GetAlfaOrderDebts
 * stored procedure and then load the matching orders by id through GetOrdersList. The paging and
 * count methods share one private query, so their pages and totals agree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Dtos;
using telmeRex.MSSQL.Helpers;
using telmeRex.MSSQL.Interfaces;
using telmeRex.MSSQL.Models;
using telmeRex.Utils;

#pragma warning disable 1591

namespace telmeRex.MSSQL.Repositories
{
    public class AlfaRepository : GenericRepository, IAlfaRepository
    {
        /// <summary>
        /// Used to load the staff member whose email and phone go into a new bundle.
        /// </summary>
        private readonly StaffRepository _staffRepository;
        /// <summary>
        /// Used to load the catering point, and through it the client, whose legal entity, INN, VAT
        /// flag and phone fill each cart item.
        /// </summary>
        private readonly CateringPointCoreRepository _cateringPointRepository;
        /// <summary>
        /// Used only to turn the client's tax value into a tax type for VAT cart items.
        /// </summary>
        private readonly ClientRepository _clientRepository;


        public AlfaRepository(DbFactory dbFactory, StaffRepository staffRepository
            , CateringPointCoreRepository cateringPointRepository, ClientRepository clientRepository
            ) : base(dbFactory)
        {
            _staffRepository = staffRepository;
            _cateringPointRepository = cateringPointRepository;
            _clientRepository = clientRepository;
        }


        /// <summary>
        /// Loads orders by id. When checkParamListToResult is true, every requested id must be
        /// found, or InvalidOperationException is thrown. For example, ids [5, 9] where only 5
        /// exists throw. A repeated id passes the check once it is found.
        /// </summary>
        protected List<AlfaOrders> GetOrdersList(List<int> alfaOrdersIdList, bool checkParamListToResult = true)
        {
            if (alfaOrdersIdList == null)
                throw new ArgumentNullException(nameof(alfaOrdersIdList));

            // The Contains call becomes a SQL IN filter. An empty id list gives an empty result,
            // and the check below then has nothing to test.
            var res = Context.AlfaOrders.Where(ao => alfaOrdersIdList.Contains(ao.Id)).ToList();
            if(!checkParamListToResult)
                return res;

            var resIdList = res.Select(ao => ao.Id).ToList();
            foreach (var alfaOrderId in alfaOrdersIdList) 
                if (!resIdList.Contains(alfaOrderId))
                    throw new InvalidOperationException();

            return res;
        }

        public Task<AlfaOrders> FindAsync(string alfaOrderId, AlfaProceedType proceedTypeId)
        {
            // Returns null when no order matches both the external order id and the proceed type.
            return Context.AlfaOrders.FirstOrDefaultAsync(ao => ao.AlfaOrderId == alfaOrderId && ao.ProceedTypeId == (int) proceedTypeId);
        }

        public AlfaOrders Add(
            AlfaRequestTypes requestTypeId,
            long amount,
            int? userId,
            int staffId,
            string description = null,
            AlfaProceedType? proceedTypeId = null,
            List<Transaction> transactions = null,
            int? parentOrderId = null,
            DateTime? startDateTime = null)
        {
            // Builds the order with a Creation history row that carries the same amount, so every
            // order created here starts with one history entry.
            var alfaOrders = new AlfaOrders
            {
                StaffId = staffId,
                Descript = description,
                CreatedBy = userId,
                Amount = amount,
                RequestTypeId = (short)requestTypeId,
                CreatedUTC = DateTime.UtcNow,
                ParentOrderId = parentOrderId,
                StartDateTime = startDateTime
            };
            var alfaOrderHistory = new AlfaOrderHistory
            {
                AlfaOrder = alfaOrders,
                HistoryTypeId = (int)AlfaHistoryTypes.Creation,
                Amount = alfaOrders.Amount,
                DateTimeUtc = DateTime.UtcNow
            };
            alfaOrders.AlfaOrderHistories.Add(alfaOrderHistory);
            // ProceedTypeId is set only when a value is given, so a null argument leaves the
            // entity's default.
            if (proceedTypeId != null) alfaOrders.ProceedTypeId = (short)proceedTypeId;

            Add(alfaOrders);

            return alfaOrders;
        }

        /// <summary>
        /// Получить сумму долгов сотрудника по ошибочным заказам
        /// </summary>
        /// <param name="staffId"></param>
        /// <param name="alfaDebtsIdList">Список счетов-долгов, которые нужно получить, чтобы сделать заявку на возврат в альфа</param>
        /// <param name="longDebtSum"></param>
        /// <param name="secondsToWait">Количество секунд для ожидания</param>
        /// <param name="withFrozenDebts">Учитывать также оплаченные\спасенные счета, время возврата которых еще не наступило</param>
        /// <param name="untilDateTimeCreatedUtc">Только счета, созданные до этой даты</param>
        /// <returns>Downgrade: - долг, не урезанный НДС</returns>
        /// <exception cref="InvalidOperationException"></exception>
        public decimal GetDebtOrdersSum(int staffId, out List<int> alfaDebtsIdList, out long longDebtSum, int secondsToWait = 0, bool withFrozenDebts = true, DateTime? untilDateTimeCreatedUtc = null)
        {
            // When no cutoff date is given, debts created up to the current moment are counted.
            var debtOrders = GetAlfaOrderDebts(staffId, withFrozenDebts, secondsToWait, untilDateTimeCreatedUtc ?? NDateTime.UtcNow).ToList();
            // Price is in kopecks, and a null price counts as zero.
            longDebtSum = debtOrders.Sum(d => d.Price ?? 0);
            // Each debt row must name the order of its cart item; a row without one throws
            // InvalidOperationException, and none of the out values are assigned.
            alfaDebtsIdList = debtOrders.Select(d => d.LastAlfaOrderForCartItem ?? throw new InvalidOperationException()).ToList();
            
            // The same kopeck sum converted to rubles, for example prices 12345 and 655 give 13000
            // kopecks and 130.00.
            return debtOrders.Sum(d => (decimal)(d.Price ?? 0) / 100);
        }



        /// <summary>
        /// Получить сумму долгов сотрудника по ошибочным заказам
        /// </summary>
        /// <param name="staffId"></param>
        /// <param name="debtSum"></param>
        /// <param name="longDebtSum"></param>
        /// <param name="alfaDebts">Список счетов-долгов, которые нужно получить, чтобы сделать заявку на возврат в альфа</param>
        /// <param name="secondsToWait">Количество секунд для ожидания</param>
        /// <param name="withFrozenDebts">Учитывать также оплаченные\спасенные счета, время возврата которых еще не наступило</param>
        /// <param name="untilDateTimeCreatedUtc">Только счета, созданные до этой даты</param>
        /// <returns>Downgrade: - долг, не урезанный НДС</returns>
        public IEnumerable<AlfaOrders> GetDebtOrders(int staffId, out decimal debtSum, out long longDebtSum, int secondsToWait = 0, bool withFrozenDebts = true, DateTime? untilDateTimeCreatedUtc = null)
        {
            debtSum = GetDebtOrdersSum(staffId, out var debtOrders, out longDebtSum, secondsToWait, withFrozenDebts, untilDateTimeCreatedUtc);
            // A zero ruble sum returns an empty list without loading orders, even if debt rows
            // with zero prices exist. Otherwise, every returned id must exist, as GetOrdersList
            // checks.
            return debtSum == 0 ? new List<AlfaOrders>() : GetOrdersList(debtOrders);
        }

        /// <summary>
        /// Удалить старые привязки карт
        /// </summary>
        /// <param name="staffId"></param>
        public void DeleteOldCards(int staffId)
        {
            // Picks only active bindings, meaning not flagged deleted and with no deletion date,
            // so cards already deleted keep their original deletion time.
            var cards = Context.BindingCard.Where(c => c.StaffId == staffId && c.IsDeleted == false && !c.DateDeletedUtc.HasValue)
                .ToList();
            foreach (var card in cards)
            {
                // A soft delete: rows stay in the table with a flag and a UTC time.
                card.IsDeleted = true;
                card.DateDeletedUtc = DateTime.UtcNow;
            }
        }

        public void DeleteOldCards(IEnumerable<BindingCard> bindingCards)
        {
            // Marks the given cards as deleted whether or not they were already, overwriting any
            // earlier deletion time.
            foreach (var card in bindingCards)
            {
                card.IsDeleted = true;
                card.DateDeletedUtc = DateTime.UtcNow;
            }
        }

        public void AddAlfaUnbindOrders(IEnumerable<BindingCard> bindingCards, int userId)
        {
            // Queues one unbind order per card, keeping both the card's row id and its external
            // binding id. An empty sequence adds nothing.
            Context.AlfaUnbindOrder.AddRange(bindingCards.Select(card => new AlfaUnbindOrder
            {
                BindingCardId = card.Id,
                BindingId = card.BindingId,
                CreatedUtc = DateTime.UtcNow,
                CreatedBy = userId
            }));
        }

        public AlfaOrders AddAlfaOrder(Transaction transaction)
        {
            // Takes the later of the two transaction times. For example, a DateTimeUtc of 10:05
            // and a DateCreatedUtc of 10:00 give 10:05.
            var dateCreated = transaction.DateTimeUtc > transaction.DateCreatedUtc ? transaction.DateTimeUtc : transaction.DateCreatedUtc;
            var dateCreatedLocal = transaction.DateCreatedUtc.ToLocalTime();
            var staff = _staffRepository.GetStaff(transaction.StaffId);
            // Finds the newest unpaid order for this staff member that has a start time, is
            // neither Downgrade nor Returned, and meets one of two conditions. Either it has no
            // status and starts after the transaction's local creation time, or it is a child
            // order with a status other than RegisteredButNotConfirmed. Bundle data is loaded so
            // an existing bundle can be reused.
            var lastAlfaOrder = Context.AlfaOrders
                .Include(a => a.AlfaOrder_Bundle)
                .ThenInclude(ab => ab.AlfaBundle)
                .Where(o => o.StaffId == transaction.StaffId && 
                    o.StartDateTime != null && 
                    o.ProceedTypeId != (short) AlfaProceedType.Downgrade && 
                    o.ProceedTypeId != (short) AlfaProceedType.Returned && 
                    (o.StatusId == null && o.StartDateTime > dateCreatedLocal || o.ParentOrderId.HasValue && o.StatusId.HasValue &&
                        o.StatusId != (short) AlfaTransactionStatus.RegisteredButNotConfirmed) &&
                    !o.IsPaid)
                .OrderByDescending(o => o.CreatedUTC).FirstOrDefault();
            // The purse sum is in rubles and is truncated to kopecks, for example 150.505 becomes
            // 15050.
            var transactionAmountKop = (long)(transaction.PurseSum * 100);

            if (lastAlfaOrder != null)
            {
                // The transaction adds to the open order's amount, and a Correction history row
                // records the new total.
                lastAlfaOrder.Amount += transactionAmountKop;
                lastAlfaOrder.AlfaOrderHistories.Add(new AlfaOrderHistory
                {
                    HistoryTypeId = (int) AlfaHistoryTypes.Correction,
                    Amount = lastAlfaOrder.Amount,
                    DateTimeUtc = DateTime.UtcNow
                });
                // Once the accumulated amount reaches the minimum, the start time moves to this
                // transaction's time. Below the minimum, the earlier start time stays.
                if (lastAlfaOrder.Amount >= AlfaSettings.MinAlfaOrderAmountKop) lastAlfaOrder.StartDateTime = dateCreated.ToLocalTime();

                // Without an email, the open order still grows but gets no bundle or cart item for
                // this transaction.
                if (!string.IsNullOrEmpty(staff?.Email))
                {
                    var alfaBundle = lastAlfaOrder.AlfaOrder_Bundle?.AlfaBundle ?? AddAlfaBundle(lastAlfaOrder, staff);
                    AddAlfaCartItem(alfaBundle, transaction, transactionAmountKop);
                }

                return lastAlfaOrder;
            }
            
            // A new order cannot be created without an email, because its bundle needs a customer
            // email.
            if (string.IsNullOrEmpty(staff?.Email)) 
                throw new NullReferenceException("Для сотрудника не установлен email. Создание корзины альфа-заказа требует email покупателя.");

            // A first transaction below the minimum pushes the new order's start by
            // UnconditionalOrderDays, giving time for later transactions to accumulate into it.
            if (transactionAmountKop < AlfaSettings.MinAlfaOrderAmountKop)
                dateCreated = dateCreated.AddDays(AlfaSettings.UnconditionalOrderDays);

            var alfaOrder = Add(AlfaRequestTypes.Order, transactionAmountKop, null, transaction.StaffId,
                $"списание по связкам", AlfaProceedType.ByCumulativeAfterCreation, new List<Transaction>
                {
                    transaction
                }, startDateTime: dateCreated.ToLocalTime());
            // Each new order gets a bundle with the staff member's email and phone, holding one
            // cart item for this transaction.
            AddAlfaCartItem(AddAlfaBundle(alfaOrder, staff), transaction, transactionAmountKop);

            return alfaOrder;
        }
        
        /// <summary>
        /// Builds a placeholder cart item, with no tax and a price of the purse sum in kopecks, and
        /// links it through the bundle rather than by a separate Add call.
        /// </summary>
        public AlfaCartItem AddAlfaCartItem(AlfaBundle bundle, Transaction transaction)
        {
            var alfaCartItem = new AlfaCartItem
            {
                Transaction = transaction,
                Name = "some",
                IsDeleted = false,
                TaxSum = 0,
                Amount = (long)(transaction.PurseSum * 100),
                Price = (long)(transaction.PurseSum * 100),
                TaxType = 0,
                Quantity = 1
            };

            bundle.AlfaBundle_CartItem.Add(new AlfaBundle_CartItem
            {
                AlfaCartItem = alfaCartItem
            });

            return alfaCartItem;
        }

        /// <summary>
        /// Добавить позицию корзины в пакет бандла
        /// </summary>
        /// <param name="alfaBundle"></param>
        /// <param name="transaction"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        private AlfaCartItem AddAlfaCartItem(AlfaBundle alfaBundle, Transaction transaction, long amount)
        {
            // The catering point must exist and have a client, because its fields are read without
            // null checks.
            var point = _cateringPointRepository.GetCateringPointById(transaction.CateringPointId);
            var alfaCartItem = new AlfaCartItem();
            // Cuts the legal entity to its first 65 characters for the item name; the attributes
            // below keep the full value.
            var legalEntity = point.Client.LegalEntity.Length > 65
                ? point.Client.LegalEntity[..65]
                : point.Client.LegalEntity;
            alfaCartItem.Name = $"Услуги питания в {legalEntity}, ИНН {point.Client.INN}";
            alfaCartItem.Quantity = 1;
            alfaCartItem.Amount = amount;
            alfaCartItem.Transaction = transaction;
            alfaCartItem.Price = amount;
            // Tax data is set only for clients with VAT, using the tax type that matches the
            // client's tax value.
            if (point.Client.WithVAT)
            {
                var taxType = _clientRepository.GetTaxType(point.Client.TaxValue);
                alfaCartItem.SetTaxInfo(taxType, amount);
            }
            alfaCartItem.SetAttributes(new AlfaAttributes
            {
                LegalEntity = point.Client.LegalEntity,
                INN = point.Client.INN,
                RestaurantPhone = point.Phones?.Split(';').FirstOrDefault()
            });
            alfaBundle.AlfaBundle_CartItem.Add(new AlfaBundle_CartItem
            {
                AlfaCartItem = alfaCartItem
            });

            // Unlike the public overload, this one also adds the item to the context directly.
            Add(alfaCartItem);
            return alfaCartItem;
        }

        public AlfaBundle AddAlfaBundle(AlfaOrders alfaOrder)
        {
            // Reads the email through the order's Staff navigation, so that navigation must be
            // loaded. No phone is set here.
            var alfaBundle = new AlfaBundle{CustomerEmail = alfaOrder.Staff.Email};
            alfaOrder.AlfaOrder_Bundle = new AlfaOrder_Bundle
            {
                AlfaBundle = alfaBundle,
                AlfaOrder = alfaOrder
            };
            return alfaBundle;
        }
        private AlfaBundle AddAlfaBundle(AlfaOrders alfaOrder, Staff staff)
        {
            var alfaBundle = new AlfaBundle
            {
                CustomerEmail = staff.Email,
                CustomerPhone = Convertion.StringToPhone(staff.Phone)
            };
            alfaOrder.AlfaOrder_Bundle = new AlfaOrder_Bundle
            {
                AlfaBundle = alfaBundle,
                AlfaOrder = alfaOrder
            };
            return alfaBundle;
        }

        /// <summary>
        /// Получить актуальный заказ по Id транзакции
        /// </summary>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        public AlfaOrders GetAlfaOrderByTransactionId(long transactionId)
        {
            // Among orders whose bundle contains a cart item for this transaction, returns the one
            // with the highest id, with the bundle chain eagerly loaded. It returns null if there
            // is none.
            return Context.AlfaOrders
                .Include(a => a.AlfaOrder_Bundle)
                .ThenInclude(a => a.AlfaBundle)
                .ThenInclude(b => b.AlfaBundle_CartItem)
                .ThenInclude(bc => bc.AlfaCartItem)
                .Where(a => a.AlfaOrder_Bundle.AlfaBundle.AlfaBundle_CartItem.Any(t => t.AlfaCartItem.TransactionId == transactionId))
                .OrderByDescending(a => a.Id)
                .FirstOrDefault();
        }

        public IEnumerable<GetAlfaOrderDebtsResult> GetAlfaOrderDebts(int? staffId, bool? withFrozenDebts, int? secondsToWait, DateTime? dateCreatedUtc, int? clientId = null)
        {
            // Each null argument becomes DBNull, so the procedure receives SQL NULL rather than a
            // missing parameter.
            var paramStaffId = new SqlParameter("staffId", SqlDbType.Int)
            {
                Value = staffId ?? (object)DBNull.Value
            };
            var paramWithFrozenDebts = new SqlParameter("withFrozenDebts", SqlDbType.Bit)
            {
                Value = withFrozenDebts ?? (object)DBNull.Value
            };
            var paramSecondsToWait = new SqlParameter("secondsToWait", SqlDbType.Int)
            {
                Value = secondsToWait ?? (object)DBNull.Value
            };
            var paramDateCreatedUtc = new SqlParameter("dateCreatedUtc", SqlDbType.DateTime2)
            {
                Value = dateCreatedUtc ?? (object)DBNull.Value
            };
            var paramClientId = new SqlParameter("clientId", SqlDbType.Int)
            {
                Value = clientId ?? (object)DBNull.Value
            };

            // The parameters are positional and must stay in the procedure's order. The string has
            // no interpolation holes, so all values go through the SqlParameter objects. ToArray
            // runs the procedure at once.
            return Context.GetAlfaOrderDebts.FromSqlRaw($"EXECUTE [dbo].[GetAlfaOrderDebts] @staffId, @withFrozenDebts, @secondsToWait, @dateCreatedUtc, @clientId",
                    paramStaffId, paramWithFrozenDebts, paramSecondsToWait, paramDateCreatedUtc, paramClientId)
                .ToArray();
        }

        /// <summary>
        /// Словарь <transactionId, <CanBeReturned, LastActivityDate>>
        /// </summary>
        /// <param name="transactionIds"></param>
        /// <returns></returns>
        public IDictionary<long, Tuple<bool, DateTime?>> GetRefundDetails(IEnumerable<long> transactionIds)
        {
            // Gathers the refund orders for each cart item whose transaction is in the list.
            // Transactions without a cart item get no entry.
            var queryable = Context.AlfaCartItem.Include(aci => aci.AlfaRefundOrder_CartItem).ThenInclude(aci => aci.AlfaRefundOrder)
                .Where(aci => transactionIds.Contains(aci.TransactionId));
            // Rows are materialised before ToDictionary, so two cart items with the same
            // transaction id would make ToDictionary throw ArgumentException.
            return queryable.Select(aci => new
                {
                    aci.TransactionId, 
                    AlfaRefundOrders = aci.AlfaRefundOrder_CartItem.Select(ao => ao.AlfaRefundOrder)
                }).ToArray()
                .ToDictionary(
                    l => l.TransactionId,
                    l =>
                    {
                        // A refund counts as successful when it was processed with error code 0,
                        // and the date of the first such refund is returned. Otherwise the pair is
                        // false and null.
                        var success = l.AlfaRefundOrders.FirstOrDefault(aro => aro.IsProceeded && aro.ErrorCode == 0);
                        return new Tuple<bool, DateTime?>(success != null, success?.LastActivityDateUtc);
                    }
                );
        }

        /// <summary>
        /// Выборка оплат, по которым дата возврата уже пришла, Downgrade не учитывается
        /// </summary>
        /// <param name="fromUtc"></param>
        /// <param name="page"></param>
        /// <param name="batchSize"></param>
        /// <returns></returns>
        public Task<AlfaOrders[]> SelectDebtReturnAfterAsync(DateTime fromUtc, int page, int batchSize) { 
            // Applies page and batchSize through SkipTake to the shared query, whose ordering by
            // last activity date keeps the pages in sequence.
            return SelectDebtReturnAfterAsync(fromUtc).SkipTake(page, batchSize).ToArrayAsync();
        }

        public Task<int> ReadTotalCountAsync(DateTime fromUtc)
        {
            // Counts with the same filter as the paged method, so the total matches the pages.
            return SelectDebtReturnAfterAsync(fromUtc).CountAsync();
        }

        private IQueryable<AlfaOrders> SelectDebtReturnAfterAsync(DateTime fromUtc)
        {
            // Read-only results, not tracked by the context. The filter keeps paid, held,
            // cumulative, sum orders with a staff member and with activity after fromUtc.
            return Context.AlfaOrders.AsNoTracking().OrderBy(ao => ao.LastActivityDateUtc).Where(ao =>
                    ao.StaffId != null &&
                    ao.LastActivityDateUtc > fromUtc && ao.IsPaid && ao.StatusId == (int)AlfaTransactionStatus.Held &&
                    ao.ProceedTypeId == (int)AlfaProceedType.ByCumulativeAfterCreation && ao.IsSumOrder);
        }

        public Task<AlfaOrders> GetLastBindingOrderAsync(int staffId)
        {
            // Returns the newest cumulative order for the staff member regardless of status or
            // payment, or null, without tracking.
            return Context.AlfaOrders.AsNoTracking().OrderByDescending(ao => ao.CreatedUTC).FirstOrDefaultAsync(ao =>
                ao.StaffId == staffId &&
                ao.ProceedTypeId == (int) AlfaProceedType.ByCumulativeAfterCreation);
        }
    }
}
