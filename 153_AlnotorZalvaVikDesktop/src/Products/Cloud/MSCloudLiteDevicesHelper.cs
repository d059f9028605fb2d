/*
 * Reads the registered devices from the server and caches their count in a static field for
 * GetRegisteredDeviceCount. RaiseDeviceAdded refreshes that list before notifying DeviceAdded
 * subscribers.
 */
using System;
using System.Collections.Generic;
using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik.Desktop.Products.Cloud
{

    public class MSCloudLiteDevicesHelper
    {
        public static event EventHandler DeviceAdded;

        #region common
        private static int count = 0;
        public static IList<DeviceInfo> GetRegisteredDevices()
        {
            var devices = new List<DeviceInfo>();
            try
            {
                var ret = App.Connector.GetDevices();
                if (ret != null)
                {
                    // Only devices with a real last-info time are kept; MinValue and MaxValue are
                    // excluded.
                    foreach (DeviceInfo d in ret)
                        if (d.LastInfoTime != DateTime.MinValue && d.LastInfoTime != DateTime.MaxValue)
                            devices.Add(d);
                    count = devices.Count;
                }
            }
            catch (Exception x)
            {
                // On failure the list comes back empty and the cached count keeps its previous
                // value.
                Log.Write(MultiLang.TR.Translate("AV45fA-337", "Error while get devices"), x, Alnotor.Log.LogType.Warning);
                devices.Clear();
            }
            return devices;
        }


        public static int GetRegisteredDeviceCount()
        {
            // Value from the last successful GetRegisteredDevices call, or 0 before any such call.
            return count;
        }

        public static void RaiseDeviceAdded()
        {
            var devices = GetRegisteredDevices();
            // Raised with a null sender, after the count has been refreshed.
            DeviceAdded?.Invoke(null, EventArgs.Empty);
        }

        #endregion common
    }
}
