using MelleVia;

namespace MelleVia.Demo.EncodingControls
{
    /// <summary>
    /// An EPC encoding scheme of the demo encoding controls: the identity it builds from the user's inputs, and the
    /// barcode that identity carries. Written from its two schemes, SGTIN and SSCC.
    /// </summary>
    public abstract class EPCEncodingSchemeDescr
    {
        public abstract ObjectIdentity CreateResult(byte filterValue, decimal companyCode, decimal itemNumber, string serial, string gtin);

        /// <summary>The barcode of an identity; a scheme without one (SSCC) has none.</summary>
        public virtual string GetBarcodeFromResult(ObjectIdentity oi)
        {
            return null;
        }
    }
}
