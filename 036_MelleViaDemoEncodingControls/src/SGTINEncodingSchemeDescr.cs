/*
 * Builds an SGTIN identity from either a GTIN string or separate company and item numbers, and
 * reads the GTIN back from a result.
 */
using System;
using MelleVia;
using MelleVia.GS1;

namespace MelleVia.Demo.EncodingControls
{
    public class SGTINEncodingSchemeDescr : EPCEncodingSchemeDescr
    {
        /// <summary>
        /// Возвращает объект ObjectIdentity, созданный из переданных параметров
        /// </summary>
        public override ObjectIdentity CreateResult(byte filterValue, decimal companyCode, decimal itemNumber, string serial, string gtin)
        {
            // An empty serial is turned into null before it reaches either Epc.FromSGTIN call.
            if (serial == "") serial = null;
            // A non-empty GTIN wins, and companyCode and itemNumber are then ignored.
            if (!String.IsNullOrEmpty(gtin))
            {
                return Epc.FromSGTIN(filterValue, gtin, serial);
            }
            else
            {
                // Convert throws OverflowException for negative or too large values.
                return Epc.FromSGTIN(filterValue, Convert.ToUInt64(companyCode), Convert.ToUInt32(itemNumber), serial);
            }
        }

        public override string GetBarcodeFromResult(ObjectIdentity oi)
        {
            return (oi as Epc.Sgtin).GTIN;
        }
    }
}
