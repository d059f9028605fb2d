/*
 * Extension methods on ProductGroup that vary marking-code handling by product group: they
 * truncate full codes, choose default template ids, build demo codes and assemble utilisation
 * reports. The demo helpers work together: GetEmulatedSerial makes a serial, GetSampleCryptoTail
 * supplies a tail, and CombineDemoCis joins them with a GTIN into a code whose shape depends on
 * the group. CreateUtilizationReport reads named parameters from InvokeArgs, using the public
 * constants here as their names, and returns a milk, water or general report DTO. Milk has its own
 * branch in several methods, and other groups fall through to a common path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.SUZ.SUZV3;
using Alnotor.Marcyronia.SUZ.SUZV3.Model;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia
{
    public static class ProductGroupExtensions
    {
        /// <summary>
        /// Параметр - тип операции применения кода маркировки при формировании УПД
        /// </summary>
        public const string USAGE_TYPE       ="UsageType";

        /// <summary>
        /// Параметр - массив кодов упаковок, участвующих в использовании
        /// </summary>
        public const string SNTIN            ="Sntin";

        /// <summary>
        /// Параметр - Строка таблицы с данными о кодах маркировки, полученными в процессе сканирования при выполнении операции применения
        /// </summary>
        public const string USED_MARKS       ="UsedMarks";

        /// <summary>
        /// Параметр формата Дата-Время:
        /// Срок годности продукции в формате ДД.ММ.ГГГГ.
        /// </summary>
        public const string EXPDATE          ="ExpDate";

        /// <summary>
        /// Параметр формата Дата-Время:
        /// Срок годности продукции за 72 Часа до “ExpiryDate” в формате ДД.ММ.ГГГГ.
        /// </summary>
        public const string EXPDATE72        ="ExpDate72";
        
        /// <summary>
        /// Параметр - объем упаковки продукции.
        /// </summary>
        public const string CAPACITY         ="Capacity";

        /// <summary>
        /// Параметр - вид кодов маркировки.
        /// </summary>
        public const string CIS_TYPE         ="CisType";

        /// <summary>
        /// Признак использования продукции в процессе производства ("true" или "1" - для применения в процессе производства, указание "false" или "0" не является обязательным)
        /// </summary>
        public const string USED_IN_PRODUCTION ="UsedInProduction";

        /// <summary>
        /// Возвращает параметры кода маркировки с учетом типа
        /// </summary>
        /// <param name="theGroup">Товарная группа</param>
        /// <param name="fullCis">Код маркировки для обработки</param>
        /// <returns>Код маркировки с учетом типа</returns>
        public static string GetTruncatedCode(this ProductGroup theGroup, string fullCis)
        {
            // For milk the code must contain "93" at index 1 or later, or the length passed to
            // Substring is negative and it throws. The character just before the last "93" is
            // dropped as well: with the last "93" at index 30, the result is the first 29
            // characters.
            if(ProductGroup.milk == theGroup)
            {
                // Молоко - до разделителя перед 93
                return fullCis.Substring(0, fullCis.LastIndexOf("93") - 1);
            }
            // Остальные - 21 + 31
            return Utils.GetTruncteNormalizeCIS(fullCis);
        }

        /// <summary>
        /// Maps a product group to its default template id as text; any group not listed returns
        /// null, so callers must handle null.
        /// </summary>
        public static string GetDEfaultTemplate(this ProductGroup theGroup)
        {
            switch(theGroup)
            {
                case ProductGroup.tobacco:              return "1";
                case ProductGroup.tires:                return "7";
                case ProductGroup.shoes:                return "8";
                case ProductGroup.linens:               return "9";
                case ProductGroup.lp:                   return "10";
                case ProductGroup.perfumery:              return "11";
                case ProductGroup.photo:                return "12";
                case ProductGroup.water:                return "16";
                case ProductGroup.otp:                  return "18";
                case ProductGroup.milk:                 return "20";
                default:                                return null;
            }
        }

        /// <summary>
        /// Returns a fixed sample tail used when building demo codes; tobacco gets a longer string
        /// than every other group.
        /// </summary>
        public static string GetSampleCryptoTail(this ProductGroup theGroup)
        {
            if(ProductGroup.tobacco == theGroup)
            {
                return "Q8Npdq/9TVTItp9Imn6WK9/aiw8cG7op8LPwU03vLPbn+G0dZNRQQu6cDqlCYQWPtBxY+3cqJgd2caC1VuStIg==";
            }

            return "+G0dZNRQQu6cDqlCYQWPtBxY+3cqJgd2caC1VuStIg==";
        }

        public static string GetEmulatedSerial(this ProductGroup theGroup) {

            // Thirteen lowercase hex characters from a new GUID; removing the hyphens guarantees
            // there are enough characters for Substring(0, 13).
            string rand = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 13).ToLower();

            // Both branches yield 13 characters: milk keeps "dem" plus rand from index 3, and
            // others keep "demo" plus rand from index 4, so only the prefix length differs.
            if(ProductGroup.milk == theGroup) {
                const int lenFront = 3;
                return DEMO_STRING.Substring(0, lenFront) + rand.Substring(lenFront);
            }

            return DEMO_STRING + rand.Substring(DEMO_STRING.Length);
            
        }

        public static string CombineDemoCis(this ProductGroup theGroup, string gtin, string serialNumber, string currentTail)
        {
            // Milk uses only the first 6 serial characters and water the first 13, so a shorter
            // serial makes Substring throw; a 13-character emulated serial satisfies both.
            if (ProductGroup.milk == theGroup)
            {
                return "01" + gtin + "21" + serialNumber.Substring(0, 6) + "\u001D93demo";
            }

            if (ProductGroup.water == theGroup)
            {
                return "01" + gtin + "21" + serialNumber.Substring(0, 13) + "\u001D93demo";
            }

            // Every other group keeps the whole serial and appends the supplied crypto tail after
            // the fixed middle part.
            return "01" + gtin + "21" + serialNumber + "\u001D91ffd0\u001D92" + currentTail;
        }

        /// <summary>
        /// Checks run in a fixed order, so the first one to fail decides the exception: UsedMarks
        /// present, UsedMarks a RowCollection, at least one Sntin, then for milk CisType before the
        /// expiry dates.
        /// </summary>
        public static IUtilisationReport CreateUtilizationReport(this ProductGroup theGroup, InvokeArgs args)
        {
            List<string> sntins = new List<string>();

            if(!args.Contains(USED_MARKS))
            {
                throw new ArgumentException("No UsedMarks member in arguments");
            }

            UtilisationReportDtoUsageType usageType;
            // A missing UsageType, or one that Enum.Parse rejects (it matches names
            // case-sensitively), falls back to APPLIED instead of failing.
            if(args.Contains(USAGE_TYPE))
            {
                try
                {
                    usageType = (UtilisationReportDtoUsageType)Enum.Parse(typeof(UtilisationReportDtoUsageType), args.GetString(USAGE_TYPE));
                }
                catch
                {
                    usageType = UtilisationReportDtoUsageType.APPLIED;
                }
            }
            else
            {
                usageType = UtilisationReportDtoUsageType.APPLIED;
            }

            // Any value that is not a RowCollection becomes null through the as cast and is
            // rejected below.
            var InUsed = args.GetArg(USED_MARKS) as RowCollection;
            if (null == InUsed)
            {
                throw new ArgumentException("Parameter UsedMarks is not RowCollection");
            }

            foreach (Row row in InUsed)
            {
                // Rows without a Sntin field are skipped without error; it is an error only when
                // no row has a Sntin.
                if (row.Contains(SNTIN))
                {
                    sntins.Add(row.GetField(SNTIN) as string);
                }
            }

            if (sntins.Count == 0)
            {
                throw new ArgumentException("Empty Sntins list");
            }

            int? UsedInProduction = null;
            // getInvokeArg returns null for a missing argument and int.TryParse fails on null, so
            // UsedInProduction stays null unless an integer string such as "1" is given.
            if (int.TryParse(getInvokeArg(USED_IN_PRODUCTION, args), out int _tmp))
            {
                UsedInProduction = _tmp;
            }

            switch (theGroup)
            {
                case ProductGroup.milk:
                    string expDate = getInvokeArg(EXPDATE, args);
                    string expDate72 = getInvokeArg(EXPDATE72, args);

                    double? capacity = null;
                    // Capacity is optional: text that is missing or fails to parse leaves it null,
                    // and parsing follows the current culture's number format.
                    if(double.TryParse(getInvokeArg(CAPACITY, args), out double dbl))
                    {
                        capacity = dbl;
                    }

                    string cisTypeArg = getInvokeArg(CIS_TYPE, args);
                    // An empty or missing CisType gives null and is rejected just below; a
                    // non-empty value that Enum.Parse cannot parse throws before that check.
                    Alnotor.Marcyronia.General.GeneralModel.OrderProductCisType? cisType = string.IsNullOrEmpty(cisTypeArg)
                        ? (Alnotor.Marcyronia.General.GeneralModel.OrderProductCisType?)null
                        : (Alnotor.Marcyronia.General.GeneralModel.OrderProductCisType?)Enum.Parse(typeof(Alnotor.Marcyronia.General.GeneralModel.OrderProductCisType), cisTypeArg);
                    if(!cisType.HasValue) {
                        throw new ArgumentException("CisType must be set for the dairy.");
                    }

                    // Only one of the two expiry dates is required; both are passed through as
                    // strings, with no check of their format.
                    if (string.IsNullOrEmpty(expDate) && string.IsNullOrEmpty(expDate72)) {
                        throw new ArgumentException("ExpDate or Expdate72 must be set for the dairy.");
                    }

                    return new UtilisationReportDtoMilk() {
                        Sntins = sntins,
                        UsageType = usageType,

                        ExpDate = expDate,
                        ExpDate72 = expDate72,
                        Capacity = capacity,
                        CisType = cisType.Value,

                        UsedInProduction = UsedInProduction
                    };

                case ProductGroup.water:
                    // Water reports carry UsedInProduction but none of the milk-specific fields.
                    return new UtilisationReportDtoWater() {
                        Sntins = sntins,
                        UsageType = usageType,
                        UsedInProduction = UsedInProduction
                    };
            }

            // Every other group gets a general report that receives only Sntins and the usage
            // type; UsedInProduction is not passed on.
            return new UtilisationReportDtoGeneral() {
                Sntins = sntins,
                UsageType = usageType
            };
        }

        private static string getInvokeArg(string name, InvokeArgs args) {
            return args.Contains(name) ? args.GetString(name) : null;
        }

        /// <summary>
        /// Demo prefix; its length of 4 sets how much of the random part GetEmulatedSerial keeps.
        /// </summary>
        private static string DEMO_STRING = "demo";

    }
}
