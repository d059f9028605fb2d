/*
 * Holds the broadcast action names, the extra that carries decoded text, and the system property
 * that switches the trigger buttons on or off.
 */
namespace Alnotor.IntegrationsLib.Newland
{
	public class NewlandSpeedDataConst
	{
		public const string RECEIVE_DATA_ACTION = "com.se4500.onDecodeComplete";
		public const string START_SCAN_ACTION = "com.geomobile.se4500barcode";
		public const string STOP_SCAN = "com.geomobile.se4500barcode.poweroff";
		public const string BARCODE_VALUE_EXTRA = "se4500";
		public const string TRIGGER_BUTTONS_STATE_PROP = "persist.sys.keyreport";
	}
}
