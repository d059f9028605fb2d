/*
 * Represents one position row of a waybill, bound from JSON by name with no custom converters.
 */
namespace MelleVia.KIZ.IO
{
    public class WayBillInPosSelect
    {
        public long gridid { get; set; }

        public string kiz { get; set; }

        public string GTIN { get; set; }

        public string SGTIN { get; set; }

        public string Description { get; set; }

        public decimal price { get; set; }

        public string priceedit { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft.Json stores whatever token arrives here.
        /// </summary>
        public object warnIcon { get; set; }

        public long isreceived { get; set; }

        /// <summary>
        /// These tax and sum amounts are nullable and accept a JSON null. The non-nullable price
        /// above does not.
        /// </summary>
        public decimal? nds { get; set; }

        public decimal? pricesum { get; set; }

        public decimal? ndssum { get; set; }
    }
}
