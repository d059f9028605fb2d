/*
 * Groups Android broadcast action names and extra keys into nested constant classes, one per task:
 * receiving decoded barcodes, starting and stopping a scan, setting an output property,
 * controlling the scan key, and enabling or disabling barcode types.
 */
namespace Alnotor.IntegrationsLib.Atol.AtolOS.API
{
	internal static class AtolOS_IntentConstants
	{
		private const string PACKAGE = "ru.atol.barcodeservice";
		private const string CLASS = "ru.atol.barcodeservice.app.service.ScanReceiver";

		internal static class Receiver
		{
			/// <summary>
			/// These three strings are the same as the ones in the Kozen L200 InternalConst.
			/// </summary>
			internal const string
				ACTION_DECODING_BROADCAST = "com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST",
				EXTRA_BARCODE_DATA = "EXTRA_BARCODE_DECODING_DATA",
				EXTRA_BARCODE_TYPE = "EXTRA_BARCODE_DECODING_SYMBOLE";
		}
		internal static class ScanTrigger
		{
			/// <summary>
			/// Start and stop use separate actions but share the one scankey extra name.
			/// </summary>
			internal const string
				ACTION_START_SCAN = "com.xcheng.scanner.action.OPEN_SCAN_BROADCAST",
				ACTION_STOP_SCAN = "com.xcheng.scanner.action.CLOSE_SCAN_BROADCAST",
				EXTRA_SCANKEY = "scankey";
		}
		internal static class DataOutput
		{
			/// <summary>
			/// BARCODE_SEND_MODE_PROPERTY is an int, while BROADCAST and KEYBOARD_BROADCAST are
			/// strings.
			/// </summary>
			internal const string
				ACTION_SET_PROPERTY = "ru.atol.barcodeservice.action.SET_PROPERTY",
				EXTRA_PROPERTY_NUMBER = "PROPERTY_NUMBER",
				EXTRA_PROPERTY_VALUE = "PROPERTY_VALUE";

			/// <summary>
			/// Способ доставки штрихкода
			/// </summary>
			internal const int BARCODE_SEND_MODE_PROPERTY = 5;

			/// <summary>
			/// отправлять Broadcast напрямую
			/// </summary>
			internal const string BROADCAST = "0";
			/// <summary>
			/// отправлять через Keyboard Broadcast
			/// </summary>
			internal const string KEYBOARD_BROADCAST = "4";
		}
		internal static class ControlScanTrigger
		{
			internal const string
				ACTION_CONTROL_SCANKEY = "com.xcheng.scanner.action.ACTION_CONTROL_SCANKEY",
				EXTRA_SCANKEY_ENABLED_STATUS = "extra_scankey_STATUS",
				EXTRA_SCANKEY_CODE = "extra_scankey_code";
		}
		/// <summary>
		/// Enabling and disabling use separate actions that share the scantype extra key.
		/// </summary>
		internal static class BarcodeTypes
		{
			internal const string
				ACTION_ENABLE_TYPE = "com.xcheng.scanner.action.ENABLE_SCANTYPE_BROADCAST",
				ACTION_DISABLE_TYPE = "com.xcheng.scanner.action.DISABLE_SCANTYPE_BROADCAST",
				EXTRA_TYPE = "scantype";
		}
	}
}
