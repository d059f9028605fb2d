namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Written from its caller (in no part: SymbolNetworkManager builds on it): the network monitor of a terminal whose
	/// radios the platform does not report, the networks being the adapters that are up with an address. No Wi-Fi adapter
	/// is known to it, so it has no signal and raises no Wi-Fi event.
	/// </summary>
	public class DefaultNetworkManager : NetworkManager
	{
		public override bool AnyNetworksAvaible
		{
			get { return IPs.Count > 0; }
		}

		public override bool Active
		{
			get { return AnyNetworksAvaible; }
		}

		public override bool WiFiAdapterAvaible
		{
			get { return false; }
		}

		public override int SignalStrengthInDecibels
		{
			get { return 0; }
		}

		public override bool UpdateWiFiStatebyEvent
		{
			get { return false; }
		}
	}
}
