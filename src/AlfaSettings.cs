using Microsoft.Extensions.Configuration;
using System;


namespace telmeRex.MSSQL
{
    public static class AlfaSettings
    {
        private static IConfiguration Configuration { get; set; }
        /// <summary>
        /// Must run before any property is read, or every getter throws.
        /// </summary>
        public static void Init(IConfiguration configuration)
        {
            Configuration = configuration;
        }


        /// <summary> Минимальная сумма заказа для Alfa-Диронера </summary>
        public static long MinAlfaOrderAmountKop
        {
            // Parsed on each read; a missing or non-numeric value throws here, not at startup.
            get => Int64.Parse(Configuration["ServicesSettings:BankSettings:MinAlfaOrderAmountKop"]);
        }

        /// <summary>
        /// Учитываемое количество последних дней при поиске безусловных заказов
        /// </summary>
        public static short UnconditionalOrderDays
        {
            // Values above 32767 overflow Int16 and throw.
            get => Int16.Parse(Configuration["ServicesSettings:BankSettings:UnconditionalOrderDays"]);
        }

        /// <summary>
        /// Задержка между запусками "общего" потока холдирования списания и "потока Лидеров списания"
        /// </summary>
        public static int SecondsDebitProceed
        {
            get => Int32.Parse(Configuration["ServicesSettings:BankSettings:SecondsDebitProceed"]);
        }
    }
}
