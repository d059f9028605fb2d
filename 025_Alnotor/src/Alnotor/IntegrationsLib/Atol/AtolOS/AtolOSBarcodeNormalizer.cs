using Alnotor.Barcoding;

namespace Alnotor.IntegrationsLib.Atol.AtolOS
{
    /// <summary>
    /// Normalizes barcode data received from AtolOS scanner service.
    /// </summary>
    internal static class AtolOSBarcodeNormalizer
    {
        /// <summary>
        /// FNC1 control character that AtolOS device adds at the start of GS1-128 barcodes.
        /// </summary>
        private const char Fnc1Prefix = 'è'; // U+00E8

        /// <summary>
        /// Removes FNC1 prefix from GS1-128 barcode data if present.
        /// </summary>
        /// <param name="barcode">Raw barcode data from scanner</param>
        /// <param name="barcodeType">Type of scanned barcode</param>
        /// <returns>Normalized barcode data</returns>
        internal static string NormalizeBarcode(string barcode, BarcodeType barcodeType)
        {
            // Strip FNC1 prefix from GS1-128 barcodes
            if (barcodeType == BarcodeType.EAN128
                && !string.IsNullOrEmpty(barcode)
                && barcode[0] == Fnc1Prefix)
            {
                return barcode.Substring(1);
            }

            return barcode;
        }
    }
}
