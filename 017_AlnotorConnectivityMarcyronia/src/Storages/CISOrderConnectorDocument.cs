/*
 * Adds an order date, an internal id, an INN and a packed UniteGtins string to an order document.
 * GetPackageType reads UniteGtins on demand and caches each gtin's package type in a private
 * dictionary.
 */
#nullable enable

using Alnotor.Marcyronia.General.GeneralModel.CISRequest;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;

namespace Alnotor.Connectivity.Marcyronia.Storages
{
    public class CISOrderConnectorDocument : CISOrderDocument
    {
        /// <summary>
        /// Cache filled by GetPackageType, keyed by gtin, with the package type as the value.
        /// </summary>
        private Dictionary<string, string> _hashUniteGtins = new Dictionary<string, string>();
        /// <summary>
        /// Дата выдачи заказа (для ОПТОМ)
        /// </summary>
        public DateTime? OrderDate { get; set; }

        /// <summary>
        /// Внутренний идентификатор заказа (для работы налоговой - ЕГАИС)
        /// </summary>
        public string? InternalId { get; set; }

        /// <summary>
        /// УНП (для работы налоговой - ЕГАИС)
        /// </summary>
        public string? INN { get; set; }

        public string? UniteGtins { get; set; }

        /// <summary>
        /// A cached gtin is returned without parsing. On a miss, the whole UniteGtins string is
        /// split on '&amp;' into "gtin:type" pairs and stored, then looked up again. Example:
        /// "A:box&amp;B:pallet" with gtin "B" gives "pallet", and an unknown gtin gives "".
        /// </summary>
        public string GetPackageType(string gtin)
        {
            if (_hashUniteGtins.ContainsKey(gtin))
                return _hashUniteGtins[gtin];
            else
            {
                if (string.IsNullOrEmpty(UniteGtins))
                    return "";

                var arrPackageType = UniteGtins.Split(new char[] { '&' });
                if ((arrPackageType != null) && (arrPackageType.Count() > 0))
                {
                    foreach (var itemPackageType in arrPackageType)
                    {
                        var itemArr = itemPackageType.Split(new char[] { ':' });

                        // Pieces without a ':' are skipped. Only the first two parts are used, and
                        // a later pair with the same gtin overwrites an earlier one.
                        if ((itemArr != null) && (itemArr.Count() > 1))
                        {
                            if (!_hashUniteGtins.ContainsKey(itemArr[0]))
                                _hashUniteGtins.Add(itemArr[0], itemArr[1]);
                            else
                                _hashUniteGtins[itemArr[0]] = itemArr[1];
                        }
                    }
                }

                if (_hashUniteGtins.ContainsKey(gtin))
                    return _hashUniteGtins[gtin];
                else
                    return "";
            }
        }
    }
}
