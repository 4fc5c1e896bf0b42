/*
 * A city lookup with a name, optional coordinates and a TimeZone value. It lists the catering
 * points, clients, client histories, areas, metro entries and restaurant requests that belong to
 * the city. Its helper methods convert times between UTC and the city's local time.
 */
using System;
using System.Collections.Generic;
using telmeRex.Utils;

namespace telmeRex.MSSQL.Models
{
    public class DicCity
    {
        public DicCity()
        {
            CateringPoints = new HashSet<CateringPoint>();
            ClientHistories = new HashSet<ClientHistory>();
            Clients = new HashSet<Client>();
            DicCityAreas = new HashSet<DicCityArea>();
            DicCityMetroes = new HashSet<DicCityMetro>();
            RestaurantRequests = new HashSet<RestaurantRequest>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public double? Lat { get; set; }
        public double? Lng { get; set; }
        public int TimeZone { get; set; }

        public virtual ICollection<CateringPoint> CateringPoints { get; set; }
        public virtual ICollection<ClientHistory> ClientHistories { get; set; }
        public virtual ICollection<Client> Clients { get; set; }
        public virtual ICollection<DicCityArea> DicCityAreas { get; set; }
        public virtual ICollection<DicCityMetro> DicCityMetroes { get; set; }
        public virtual ICollection<RestaurantRequest> RestaurantRequests { get; set; }


        /// <summary>
        /// Passes the city's TimeZone to the ToLocal extension from telmeRex.Utils, where the
        /// conversion itself is done.
        /// </summary>
        public DateTime ToLocal(DateTime dateTimeUtc) => dateTimeUtc.ToLocal(TimeZone);
        /// <summary>
        /// The nullable overloads return null for null input; otherwise they call the non-nullable
        /// conversion on the value.
        /// </summary>
        public DateTime? ToLocal(DateTime? dateTimeUtc) => dateTimeUtc == null ? null : dateTimeUtc.Value.ToLocal(TimeZone);
        /// <summary>
        /// The inverse of ToLocal, using the same TimeZone through the ToUtc extension.
        /// </summary>
        public DateTime ToUtc(DateTime dateTimeLocal) => dateTimeLocal.ToUtc(TimeZone);
        public DateTime? ToUtc(DateTime? dateTimeLocal) => dateTimeLocal == null ? null : dateTimeLocal.Value.ToUtc(TimeZone);
    }
}
