/*
 * Holds a From and To pair of strings; one constructor sets both, and the parameterless one leaves
 * them null.
 */
using System.Linq;

namespace telmeRex.MSSQL.Dtos.Restaurants
{
    public class PeriodModel
    {
        public PeriodModel(string from, string to)
        {
            From = from;
            To = to;
        }

        public PeriodModel() { }
        public string From { get; set; }
        public string To { get; set; }
    }
}
