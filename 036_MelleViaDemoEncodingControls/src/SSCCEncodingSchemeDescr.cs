/*
 * Builds an SSCC identity from filter value, company code and item number; the serial and gtin
 * arguments are not used.
 */
using System;
using MelleVia;
using MelleVia.GS1;

namespace MelleVia.Demo.EncodingControls
{
    public class SSCCEncodingSchemeDescr : EPCEncodingSchemeDescr
    {
        /// <inheritdoc />
        public override ObjectIdentity CreateResult(byte filterValue, decimal companyCode, decimal itemNumber, string serial, string gtin)
        {
            return Epc.FromSSCC(filterValue, Convert.ToUInt64(companyCode), Convert.ToUInt32(itemNumber));
        }
    }
}
