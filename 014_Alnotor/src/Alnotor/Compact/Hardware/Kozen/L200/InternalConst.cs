/*
 * Intent action and extra keys for receiving decoded barcodes, with the same strings as
 * AtolOS_IntentConstants.Receiver.
 */
namespace Alnotor.Compact.Hardware.Kozen.L200
{
    static class InternalConst
    {
        public const string SCAN_DECODING_BROADCAST = "com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST";
        public const string SCAN_DECODING_DATA = "EXTRA_BARCODE_DECODING_DATA";
        public const string SCAN_SYMBOLOGY_TYPE = "EXTRA_BARCODE_DECODING_SYMBOLE";
    }
 }
