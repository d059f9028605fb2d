/*
 * Extends the default network manager with a Symbol Fusion WLAN check, so that when the base
 * reports no network, a WLAN adapter that has some signal counts as available. The WLAN object is
 * created lazily when adapter availability or signal strength is first queried, and the adapter
 * result is cached in a nullable flag. Its status-change events are forwarded as network state
 * changes. Dispose unhooks and releases the WLAN object before the base class cleans up.
 */
using Symbol.Fusion.WLAN;

namespace Alnotor.Warehouse.Compact
{
	public class SymbolNetworkManager : DefaultNetworkManager
	{
		bool? wifiAvaible;
		WLAN myWlan;

		public override bool AnyNetworksAvaible
		{
			get
			{
				bool ret = base.AnyNetworksAvaible;

				if (!ret)
				{
					//SHOULD be evented, but isn't which can cause app to lock
					try
					{
						// Only the first adapter is read. Any exception from the Fusion query is
						// swallowed, so the result falls back to the base value of false.
						if (WiFiAdapterAvaible && myWlan != null && myWlan.Adapters[0].SignalQuality != Adapter.SignalQualityRange.NoSignal)
						{
							return true;
						}
					}
					catch { }
				}

				return ret;
			}
		}

		void SymbolNetworkManager_SignalQualityChanged(object sender, StatusChangeArgs e)
		{
			OnWiFiStateChanged();
		}

		public override bool WiFiAdapterAvaible
		{
			get
			{
				// Null means the adapter has not been probed yet. CreateWlan assigns the flag on
				// success and on OperationFailureException; any other exception propagates out of
				// this getter.
				if (!wifiAvaible.HasValue)
				{
					CreateWlan();
				}
				return wifiAvaible.Value;
			}
		}

		public override int SignalStrengthInDecibels
		{
			get
			{
				// Once myWlan exists, this call only fills the flag if it is still unset. The
				// getter returns 0 when there is no WLAN object or the read throws.
				CreateWlan();
				if (myWlan == null) return 0;
				try
				{
					return myWlan.Adapters[0].SignalStrength;
				}
				catch { return 0; }
			}
		}

		public override bool UpdateWiFiStatebyEvent
		{
			get
			{
				return false;
			}
		}

		void CreateWlan()
		{
			if (myWlan != null)
			{
				if (!wifiAvaible.HasValue)
					wifiAvaible = myWlan.Adapters.Length > 0;
			}
			else
			{
				try
				{
					// Create the WLAN manager object
					myWlan = new WLAN(Symbol.Fusion.FusionAccessType.CommandAppControl);
					wifiAvaible = myWlan.Adapters.Length > 0;
					if (wifiAvaible.Value)
					{
						myWlan.StatusChanged += myWlan_StatusChanged;
					}
				}
				catch (Symbol.Exceptions.OperationFailureException ex)
				{
					var tInfo = new Symbol.ResourceCoordination.TerminalInfo();
					// The failure is logged only when the terminal configuration reports a WLAN.
					// In either case the adapter is treated as absent, so WiFiAdapterAvaible stops
					// probing, but SignalStrengthInDecibels will still attempt creation again.
					if ( tInfo.ConfigData.WLAN != 0 )
						Log.Write(LR.Get("Couldn't use Fusion to track WiFi."), ex);

					//skip
					wifiAvaible = false; 
				}
			}
		}

		void myWlan_StatusChanged(object sender, StatusChangeEventArgs e)
		{
			OnNetworkStateChanged();
		}

		public override void Dispose()
		{
			// The handler is unsubscribed before Dispose so no status event reaches a released
			// object.
			if (myWlan != null)
			{
				myWlan.StatusChanged -= myWlan_StatusChanged;
				myWlan.Dispose();
				myWlan = null;
			}

			base.Dispose();
		}
	}
}
