using System;
using System.Collections.Specialized;
using System.Net.NetworkInformation;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Class for detecting internet connection state under Windows CE
	/// </summary>
	public abstract class NetworkManager : IDisposable
	{
		private DateTime lastIpInfo = DateTime.MinValue;
		private StringCollection ips = new StringCollection();

		public event EventHandler OnAdapterBind;
		/// <summary>
		/// Bind event calling
		/// </summary>
		public void OnAdapterBindCallback()
		{
			// Every raise method checks for null because invoking an event with no subscribers
			// would throw.
			if (OnAdapterBind != null) OnAdapterBind(this, EventArgs.Empty);
		}

		public event EventHandler OnAdapterUnbind;
		/// <summary>
		/// Unbind event calling
		/// </summary>
		public void OnAdapterUnbindCallback()
		{
			if (OnAdapterUnbind != null) OnAdapterUnbind(this, EventArgs.Empty);
		}

		public event EventHandler NetworkStateChanged;
		/// <summary>
		/// Call hasChanges event 
		/// </summary>
		protected void OnNetworkStateChanged()
		{
			if (NetworkStateChanged != null) NetworkStateChanged(this, EventArgs.Empty);
		}

		public event EventHandler WiFiStateChanged;
		/// <summary>
		/// Call status changed event
		/// </summary>
		protected void OnWiFiStateChanged()
		{
			if (WiFiStateChanged != null) WiFiStateChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Indicates, whether connection is available.
		/// For short term polling, such as function internals, use Active property.
		/// </summary>
		[Alnotor.Intellisense(true)]
		public abstract bool AnyNetworksAvaible { get; }

		/// <summary>
		/// Is connection currently established? Windows CE thing, very ineffective.
		/// For the background polling, use AnyNetworksAvaible property.
		/// </summary>
		[Alnotor.Intellisense(false)]
		public abstract bool Active { get; }

		/// <summary>
		/// Is WiFi adapter present and enabled by user
		/// </summary>
		public abstract bool WiFiAdapterAvaible { get; }

		/// <summary>
		/// Return wifi CsQ in decibels
		/// </summary>
		public abstract int SignalStrengthInDecibels { get; }

		/// <summary>
		/// Returns value shows, that WiFi state update from notifications (true) or from polling (false) 
		/// </summary>
		[Alnotor.Intellisense(false)]
		public abstract bool UpdateWiFiStatebyEvent { get; }

		/// <summary>
		/// Returns collection with IPs strings for enabled interfaces
		/// </summary>
		[Alnotor.Intellisense(true)]
		public virtual StringCollection IPs
		{
			get
			{
				// Addresses are re-read at most once every 10 seconds; within that window the
				// previous collection instance is returned as is. The first call always reads,
				// because the initial timestamp is DateTime.MinValue.
				if ((DateTime.Now - this.lastIpInfo).TotalSeconds < 10)
				{
					return this.ips;
				}

				this.ips = this.GetIPs();
				this.lastIpInfo = DateTime.Now;

				return this.ips;
			}
		}

		/// <summary>
		/// Main IP for configuration get, by default it's first for all cases
		/// </summary>
		public virtual string MainIP
		{
			get
			{
				// Copied into a local so that the null and count checks and the indexing all use
				// the same collection, even if the cached one is replaced by another caller.
				StringCollection ips = this.IPs;
				if (ips != null && ips.Count > 0)
				{
					return ips[0];
				}

				// Returns an empty string, not null, when no adapter is up.
				return "";
			}
		}

		protected StringCollection GetIPs()
		{
			StringCollection ips = new StringCollection();
			foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
			{
				// Only interfaces that are up and are not loopback count, so a device with no
				// active adapter gets an empty collection.
				if (n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.OperationalStatus == OperationalStatus.Up)
				{
					foreach (UnicastIPAddressInformation a in n.GetIPProperties().UnicastAddresses)
					{
						// IPv6 addresses are skipped, so the collection holds IPv4 addresses only.
						if (a.Address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
                        {
							ips.Add(a.Address.ToString());
						}
					}
				}
			}

			return ips;
		}

		[Alnotor.Intellisense(false)]
		public virtual void Dispose()
		{
		}
	}
}
