/*
 * Names the broadcast action and the extra keys for decoded barcode data and symbology; the
 * strings match the Atol receiver constants.
 */
namespace Alnotor.IntegrationsLib.Kozen.L200 
{
	static class InternalConst 
	{
		public const string SCAN_DECODING_BROADCAST = "com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST";
		public const string SCAN_DECODING_DATA = "EXTRA_BARCODE_DECODING_DATA";
		public const string SCAN_SYMBOLOGY_TYPE = "EXTRA_BARCODE_DECODING_SYMBOLE";
	}
}
