/*
 * Reads a device id for Opticon handhelds from the first eight characters of the system serial
 * number, passes it through CleanupDeviceId and caches it, falling back to the base class id
 * otherwise.
 */
using System;

namespace Alnotor.Warehouse.Compact
{
    public class OpticonMobileComputer : MobileComputer
    {
        private string devid = null;

        public OpticonMobileComputer()
            : base()
        {

        }

        public override string GetDeviceId()
        {
            try
            {
                // An empty cleaned id counts as uncached, so the serial is read again.
                if (!String.IsNullOrEmpty(this.devid))
                {
                    return this.devid;
                }
                Opticon.Sysctl.SystemInfo info = new Opticon.Sysctl.SystemInfo();
                string sn = info.SerialNumber;
                // Serials under eight characters would make Substring throw, so they take the
                // fallback; a twelve-character serial keeps its first eight.
                if (!String.IsNullOrEmpty(sn) && sn.Length >= 8)
                {
                    this.devid = sn.Substring(0, 8);
                    this.devid = this.CleanupDeviceId(this.devid);
                    return this.devid;
                }
                else
                {
                    // The base id is never cached, so later calls retry the read.
                    return base.GetDeviceId();
                }
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Couldn't get the serial number using the Opticon function."), ex);
                // A thrown exception also falls back to the base id.
                return base.GetDeviceId();
            }
        }
    }
}
