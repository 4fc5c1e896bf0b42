/*
 * Projects staff entities into a flat StaffWithClient shape with a nested ClientDto. The
 * projection is a LINQ Select over IQueryable, so a query provider can translate it and read only
 * the listed columns. The client's time zone is taken from the client's city, not from the client
 * itself. StaffWithClient.ToLocal then passes that time zone, with a UTC value, to a ToLocal
 * extension.
 */
using telmeRex.MSSQL.Models;
using telmeRex.Utils;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace telmeRex.MSSQL.Dtos.Staff
{
    public static class StaffMapper
    {
        /// <summary>
        /// Returns an IQueryable, so nothing runs until enumeration, and later filters or paging
        /// compose onto the same query.
        /// </summary>
        public static IQueryable<StaffWithClient> ToStaffWithClient(this IQueryable<Models.Staff> staffs)
        => staffs.Select(s => new StaffWithClient
        {
            Id = s.Id,
            ClientId = s.ClientId,
            MaxBalance = s.MaxBalance,
            FizikLimit = s.FizikLimit,
            FirstName = s.FirstName,
            SecondName = s.SecondName,
            ThirdName = s.ThirdName,
            СhargeOnWeekends = s.СhargeOnWeekends,
            IsAllowToBeFizik = s.IsAllowToBeFizik,
            Phone = s.Phone,
            IsFizik = s.IsFizik,
            IsMultiCompensation = s.IsMultiCompensation,
            Client = new ClientDto
            {
                Id = s.Client.Id,
                OrganizationName = s.Client.OrganizationName,
                Address = s.Client.Address,
                BankName = s.Client.BankName,
                CityId = s.Client.CityId,
                FactAddress = s.Client.FactAddress,
                Phone = s.Client.Phone,
                Fax = s.Client.Fax,
                WebSite = s.Client.WebSite,
                LegalEntity = s.Client.LegalEntity,
                IsFizikAllow = s.Client.IsFizikAllow,
                IsQRPaymentAllow = s.Client.IsQRPaymentAllow,
                IsCardTelmeRexAllow = s.Client.IsCardTelmeRexAllow,
                IsVendingAllow = s.Client.IsVendingAllow,
                TimeZone = s.Client.City.TimeZone,
            }
        });
    }

    public class StaffWithClient
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public decimal MaxBalance { get; set; }
        public decimal? FizikLimit { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public bool СhargeOnWeekends { get; set; }
        public bool? IsAllowToBeFizik { get; set; }
        public string Phone { get; set; }
        public bool IsFizik { get; set; }
        public bool IsMultiCompensation { get; set; }
        /// <summary>
        /// Filled by ToStaffWithClient, and it carries the TimeZone that ToLocal reads.
        /// </summary>
        public ClientDto Client { get; set; }

        /// <summary>
        /// Reads Client.TimeZone, so it throws NullReferenceException when Client is null, for
        /// example on an instance built without the mapper.
        /// </summary>
        public DateTime ToLocal(DateTime dateTimeUtc) => dateTimeUtc.ToLocal(Client.TimeZone);
    }
}
