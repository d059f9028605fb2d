/*
 * Both classes answer their plugin interfaces with constants: every text property returns an empty
 * string and each SignalStrength returns null, so callers still get values on a device that
 * reports no modem or WiFi data.
 */
namespace Alnotor.Warehouse.Compact.Core.DeviceDependency
{
	// no GSM or WiFi capabilities

	public class GSMUtilsPluginStub : IGSMUtilsPlugin
	{
		public string Manufacture
		{
			get { return ""; }
		}

		public string Model
		{
			get { return ""; }
		}

		public string Revision
		{
			get { return ""; }
		}

		public string IMEI
		{
			get { return ""; }
		}

		public string SubscriberID
		{
			get { return ""; }
		}

		public string OperatorName
		{
			get { return ""; }
		}

		public int? SignalStrength
		{
			get { return null; }
		}
	}

	public class WifiUtilsPluginStub : IWifiUtilsPlugin
	{
		public string NetworkStationName
		{
			get { return ""; }
		}

		public int? SignalStrength
		{
			get { return null; }
		}
	}
}
