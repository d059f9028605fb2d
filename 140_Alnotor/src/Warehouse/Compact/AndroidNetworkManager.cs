/*
 * Reports Android network state through a ConnectivityManager taken once from Common.Context in
 * the constructor, overriding the base manager's properties. Each property reads the active
 * network info at the moment it is called, and a null manager or null info gives false or zero
 * instead of throwing. Dispose drops the manager, so later reads report no network. Event-driven
 * state updates are reported as unsupported.
 */
using Android.Net;

using Alnotor.Diagnostics;

using System;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Default mobile device Network manager service
    /// </summary>
    public class AndroidNetworkManager : DefaultNetworkManager
    {
        #region Native network objects

        private ConnectivityManager _manager = null;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public AndroidNetworkManager() : base()
        {
            _manager = Android.Net.ConnectivityManager.FromContext(Common.Context);
        }

        ~AndroidNetworkManager() { Dispose(false); }

        #region Properties

        /// <summary>
        /// Netword is active if we have can send network requests
        /// </summary>
        public override bool Active
        {
            get
            {
                if (_manager != null)
                {
                    //We should have connected Network service
                    NetworkInfo networkInfo = this._manager.ActiveNetworkInfo;
                    // No active network (for example, airplane mode) leaves this null, which falls
                    // through to false.
                    if (networkInfo != null)
                        return networkInfo.IsConnected;
                }
                return false;
            }
        }

        public override bool AnyNetworksAvailable => _manager != null && _manager.ActiveNetworkInfo != null;

        /// <summary>
        /// Strength signal is valid only if we have Wi-fi connection
        /// </summary>
        public override int SignalStrengthInDecibels
        {
            get
            {
                if (_manager != null)
                {
                    NetworkInfo networkInfo = this._manager.ActiveNetworkInfo;
                    // On mobile data or with no active network the result is 0; only a Wi-Fi
                    // connection defers to the base value.
                    if (networkInfo != null && networkInfo.Type == ConnectivityType.Wifi)
                        return base.SignalStrengthInDecibels;
                }
                return 0;
            }
        }

        public override bool UpdateNetworkStatebyEvent => false;

        /// <summary>
        /// Only a non-null array is required here, so an empty array still counts as an available
        /// adapter.
        /// </summary>
        public override bool NetworkAdapterAvailable => this._manager != null && this._manager.GetAllNetworkInfo() != null;

        #endregion

        #region Android extensions

        protected override void Dispose(bool disposing)
        {
            // Cleared before the base call so any later property read sees null and returns false
            // or 0.
            this._manager = null;
            base.Dispose(disposing);
        }

        internal NetworkInfo[] GetAllNetworkInfo()
        {
            // Returns null rather than throwing once the manager has been disposed.
            return _manager == null ? null : _manager.GetAllNetworkInfo();
        }

        #endregion
    }
}
