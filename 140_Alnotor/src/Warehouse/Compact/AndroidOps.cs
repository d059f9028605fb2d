using System;
using Android.App;
using Android.Content;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// The Android client's operations on the device (in no part; written from its callers: the CheckWay ID1101 scanners
    /// stop the vendor's HID scanner service so that they can open its serial port).
    /// </summary>
    public static partial class AndroidOps
    {
        /// <summary>Stops the named service of another application; false when none was running or it could not be stopped.</summary>
        public static bool TryFindAndDestroyService(string packageName, string serviceClassName)
        {
            try
            {
                return Application.Context.StopService(new Intent().SetClassName(packageName, serviceClassName));
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }
    }
}
