/*
 * Data access for the 1C exchange, built on the Context inherited from GenericRepository: it reads
 * and writes transactions, clients, reports, catering points, payments, contracts and cabinet
 * payments. The paged readers share one pattern: page is 1-based, and totalCount comes from Count
 * on the same filtered query before Skip and Take cut out one page. Transactions come from a
 * stored procedure that returns the total through an output parameter. Create methods always
 * insert, Update methods change only a row that already exists and return null otherwise, and Save
 * methods do either one; each write method saves its own changes.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using telmeRex.MSSQL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace telmeRex.MSSQL.Repositories
{
    public class IFreeSchemaRepository : GenericRepository
    {
        public IFreeSchemaRepository(DbFactory dbFactory)
            : base(dbFactory)
        {
        }

        /// <summary>
        /// Runs the GetTransactionsFor1C procedure with paging and optional filters. The total
        /// comes back in the totalCount output parameter, not from a count of the returned rows.
        /// </summary>
        public IEnumerable<GetTransactionsFor1CResult> GetTransactions(int page, int pageSize, int? clientId, int? cateringPointId,
            DateTime? fromUtc, DateTime? toUtc, out int totalCount)
        {
            totalCount = 0;

            SqlParameter pageParam = new SqlParameter("page", page);
            SqlParameter pageSizeParam = new SqlParameter("pageSize", pageSize);
            // A null filter is sent as DBNull so the procedure receives SQL NULL. The SqlDbType is
            // fixed so the parameter keeps its type even when its value is null.
            SqlParameter clientIdParam = new SqlParameter("clientId", SqlDbType.Int) { Value = clientId == null ? DBNull.Value : clientId };
            SqlParameter cateringPointIdParam = new SqlParameter("cateringPointId", SqlDbType.Int) { Value = cateringPointId == null ? DBNull.Value : cateringPointId };
            SqlParameter fromUtcParam = new SqlParameter("dateFromUtc", SqlDbType.DateTime2) { Value = fromUtc == null ? DBNull.Value : fromUtc };
            SqlParameter toUtcParam = new SqlParameter("dateTomUtc", SqlDbType.DateTime2) { Value = toUtc == null ? DBNull.Value : toUtc };
            SqlParameter totalCountParam = new SqlParameter()
            {
                ParameterName = "totalCount",
                DbType = DbType.Int32,
                Direction = ParameterDirection.Output
            };


            // ToArray runs the procedure and consumes every result row here. The output parameter
            // below is read only after that.
            var transactions = Context.GetTransactionsFor1C.FromSqlRaw("EXECUTE [dbo].[GetTransactionsFor1C] @page, @pageSize, @clientId, @cateringPointId, @dateFromUtc, @dateTomUtc, @totalCount OUT",
               pageParam, pageSizeParam, clientIdParam, cateringPointIdParam, fromUtcParam, toUtcParam, totalCountParam).ToArray();

            // If the procedure leaves the output NULL, Value is DBNull and this cast throws.
            totalCount = (int)totalCountParam.Value;

            return transactions;
        }

        /// <summary>
        /// A null clientTypeId or an empty contractor turns that filter off. Otherwise contractor
        /// is matched as a substring. For example, page 3 with limit 20 skips 40 rows and returns
        /// up to 20.
        /// </summary>
        public List<Client1> GetClients(int page, int limit, int? clientTypeId, string contractor, out int totalCount)
        {
            var clientsQuery = Context.Client1
                .Where(c => (clientTypeId == null || c.ClinetTypeId == clientTypeId)
                && (string.IsNullOrEmpty(contractor) || c.Contractor.Contains(contractor)));

            totalCount = clientsQuery.Count();
            return clientsQuery.Skip((page - 1) * limit).Take(limit).ToList();
        }

        /// <summary>
        /// A null clientIds matches every client. dateFrom needs both PeriodStart and PeriodEnd on
        /// or after it, and dateTo needs both on or before it, so with both set a report must lie
        /// wholly inside the range. For isProcessed and isAccepted, true requires the matching UTC
        /// date to be set, false requires it to be empty, and null ignores that test.
        /// </summary>
        public List<Report1> GetReports(int page, int limit, IEnumerable<int> clientIds, DateTime? dateFrom, DateTime? dateTo, bool? isProcessed, bool? isAccepted, out int totalCount)
        {
            var reportsQuery = Context.Report1
                .Where(r => (clientIds == null || clientIds.Contains(r.ClientId))
                && (dateFrom == null || (dateFrom <= r.PeriodStart && dateFrom <= r.PeriodEnd)) && (dateTo == null || (r.PeriodStart <= dateTo && r.PeriodEnd <= dateTo))
                && (!isProcessed.HasValue || (!isProcessed.Value && !r.ProcessedDateUtc.HasValue) || (isProcessed.Value && r.ProcessedDateUtc.HasValue))
                && (!isAccepted.HasValue || (isAccepted.Value && r.AcceptedDateUtc.HasValue) || (!isAccepted.Value && !r.AcceptedDateUtc.HasValue)));


            totalCount = reportsQuery.Count();
            return reportsQuery.Skip((page - 1) * limit).Take(limit).ToList();
        }

        /// <summary>
        /// Each null argument keeps the stored value, so a field cannot be cleared through this
        /// method. A missing report raises ArgumentException. Otherwise all changes are saved in
        /// one call.
        /// </summary>
        public async Task SaveReportAccountsInfo(int reportId, string actNumber, string billNumber, DateTime? processedDateUtc, DateTime? paidDateUtc, decimal? paidSum)
        {
            var report = await Context.Report1.FirstOrDefaultAsync(x => x.Id == reportId);

            if (report == null)
            {
                throw new ArgumentException("Report not found");
            }

            report.ActNumber = actNumber ?? report.ActNumber;
            report.BillNumber = billNumber ?? report.BillNumber;
            report.ProcessedDateUtc = processedDateUtc ?? report.ProcessedDateUtc;
            report.PaidDateUtc = paidDateUtc ?? report.PaidDateUtc;
            report.PaidSum = paidSum ?? report.PaidSum;

            await Context.SaveChangesAsync();
        }

        /// <summary>
        /// Returns true only when the report exists and its act or bill number differs from the
        /// given one. It returns false for a missing report or when both numbers already match.
        /// </summary>
        public bool CheckReportOnChangeForActBillNumber(int reportId, string actNumber, string billNumber)
        {
            return Context.Report1.Any(r => r.Id == reportId && (r.ActNumber != actNumber || r.BillNumber != billNumber));
        }

        /// <summary>
        /// Adds one queue row for the report, stamped with the current UTC time, and saves it at
        /// once. Existing rows for the same report are not checked.
        /// </summary>
        public async Task SaveReportActFileQueue(int reportId)
        {
            await Context.ReportActFileQueue.AddAsync(new ReportActFileQueue
            {
                ReportId = reportId,
                CreatedUtc = DateTime.UtcNow
            });

            await Context.SaveChangesAsync();
        }

        /// <summary>
        /// A null cateringPointId returns all points. Otherwise the result holds at most the one
        /// point with that Id.
        /// </summary>
        public List<CateringPoint1> GetCateringPoints(int page, int limit, int? cateringPointId, out int totalCount)
        {
            var CateringPointsQuery = Context.CateringPoint1
                .Where(cp => cateringPointId == null || cp.Id == cateringPointId);

            totalCount = CateringPointsQuery.Count();
            return CateringPointsQuery.Skip((page - 1) * limit).Take(limit).ToList();
        }

        /// <summary>
        /// Returns the first payment whose Id1C equals the given id, or null when there is none.
        /// </summary>
        public Payment GetPayment(string id1C)
        {
            return Context.Payment
                .FirstOrDefault(p => p.Id1C.Equals(id1C));
        }

        /// <summary>
        /// Inserts without looking for an existing payment with the same Id1C. Use SavePayment when
        /// the row may already exist.
        /// </summary>
        public Payment CreatePayment(int clientId, int sumInKop, DateTime dateTime, string id1C, string contractId1C, bool isIncome)
        {
            Payment payment = new Payment()
            {
                ClientId = clientId,
                SumInKop = sumInKop,
                DateTime = dateTime,
                Id1C = id1C,
                ContractId_1C = contractId1C,
                Income = isIncome
            };

            Context.Payment.Add(payment);
            Context.SaveChanges();

            return payment;

        }
        /// <summary>
        /// Finds the payment by Id1C and overwrites every other field. When nothing matches it
        /// returns null and inserts nothing.
        /// </summary>
        public Payment UpdatePayment(int clientId, int sumInKop, DateTime dateTime, string id1C, string contractId1C, bool isIncome)
        {
            Payment payment = Context.Payment
                .FirstOrDefault(p => p.Id1C.Equals(id1C));
            if (payment != null)
            {
                payment.ClientId = clientId;
                payment.SumInKop = sumInKop;
                payment.DateTime = dateTime;
                payment.ContractId_1C = contractId1C;
                payment.Income = isIncome;

                Context.Payment.Attach(payment);
                Context.SaveChanges();
            }

            return payment;
        }


        /// <summary>
        /// Upserts by Id1C. An existing row is overwritten and a missing one is added, then a
        /// single SaveChanges covers either branch and the saved entity is returned.
        /// </summary>
        public Payment SavePayment(int clientId, int sumInKop, DateTime dateTime, string id1C, string contractId1C, bool isIncome)
        {
            Payment payment = Context.Payment
                .FirstOrDefault(p => p.Id1C.Equals(id1C));
            if (payment != null)
            {
                payment.ClientId = clientId;
                payment.SumInKop = sumInKop;
                payment.DateTime = dateTime;
                payment.ContractId_1C = contractId1C;
                payment.Income = isIncome;

                Context.Payment.Attach(payment);
            }
            else
            {
                payment = new Payment()
                {
                    ClientId = clientId,
                    SumInKop = sumInKop,
                    DateTime = dateTime,
                    Id1C = id1C,
                    ContractId_1C = contractId1C,
                    Income = isIncome
                };

                Context.Payment.Add(payment);
            }

            Context.SaveChanges();

            return payment;
        }

        /// <summary>
        /// The given id is matched against Guid_1C. The method returns null when no contract
        /// matches.
        /// </summary>
        public Contract GetContract(string id1C)
        {
            return Context.Contract
                .FirstOrDefault(p => p.Guid_1C.Equals(id1C));
        }

        /// <summary>
        /// Loads the whole Contract table into memory in one list.
        /// </summary>
        public IEnumerable<Contract> GetAllContracts()
        {
            return Context.Contract.ToList();
        }

        /// <summary>
        /// Inserts unconditionally. contractorName is stored in ContragentName.
        /// </summary>
        public Contract CreateContract(string guid1C, DateTime? date, short type, string name, string contractorName)
        {
            Contract contract = new Contract()
            {
                Guid_1C = guid1C,
                Date = date,
                Type = type,
                Name = name,
                ContragentName = contractorName,
            };

            Context.Contract.Add(contract);
            Context.SaveChanges();

            return contract;

        }
        /// <summary>
        /// Finds the contract by Guid_1C and overwrites date, type, name and ContragentName. When
        /// none matches it returns null without inserting.
        /// </summary>
        public Contract UpdateContract(string guid1C, DateTime? date, short type, string name, string contractorName)
        {
            Contract contract = Context.Contract
                .FirstOrDefault(p => p.Guid_1C.Equals(guid1C));
            if (contract != null)
            {
                contract.Date = date;
                contract.Type = type;
                contract.Name = name;
                contract.ContragentName = contractorName;

                Context.Contract.Attach(contract);
                Context.SaveChanges();
            }

            return contract;
        }


        /// <summary>
        /// Upserts by Guid_1C with one SaveChanges for both the update and the insert branch.
        /// </summary>
        public Contract SaveContract(string guid1C, DateTime? date, short type, string name, string contractorName)
        {
            Contract contract = Context.Contract
                .FirstOrDefault(p => p.Guid_1C.Equals(guid1C));
            if (contract != null)
            {
                contract.Date = date;
                contract.Type = type;
                contract.Name = name;
                contract.ContragentName = contractorName;

                Context.Contract.Attach(contract);
            }
            else
            {
                contract = new Contract()
                {
                    Guid_1C = guid1C,
                    Date = date,
                    Type = type,
                    Name = name,
                    ContragentName = contractorName
                };

                Context.Contract.Add(contract);
            }

            Context.SaveChanges();

            return contract;
        }

        /// <summary>
        /// Matches INN and KPP without regard to case by lowering both sides. When no client
        /// matches it throws NullReferenceException instead of returning null, so callers must
        /// catch that exception.
        /// </summary>
        public Client1 UpdateClientShortName(string shortName, string inn, string kpp)
        {
            var client = Context.Client1.FirstOrDefault(c => c.INN.ToLower().Equals(inn.ToLower()) && c.KPP.ToLower().Equals(kpp.ToLower()));

            if (client != null)
            {
                client.ShortName = shortName;
                Context.Client1.Attach(client);
                Context.SaveChanges();
            }
            else
            {
                throw new NullReferenceException();
            }

            return client;
        }

        /// <summary>
        /// Both dates are required. Only rows whose whole period falls inside the range are counted
        /// and paged.
        /// </summary>
        public List<CabinetPayments> GetCabinetPayments(int page, int limit, DateTime dateFrom, DateTime dateTo, out int totalCount)
        {
            var cabinetPaymentsQuery = Context.CabinetPayments
                .Where(cp => dateFrom <= cp.PeriodStart && cp.PeriodEnd <= dateTo);

            totalCount = cabinetPaymentsQuery.Count();

            return cabinetPaymentsQuery.Skip((page - 1) * limit).Take(limit).ToList();
        }
    }
}
