/*
 * EC55 variant of the MC93 computer that reports no arrows or keyboards. On API level 29 and
 * above, its identity string is the device model plus a serial number that is looked up once per
 * instance.
 */
using System;
using Alnotor.Compact.Hardware.EmdkX;

namespace Alnotor.Compact.Core.Zebra
{
    public class EC55MobileComputer : MC93MobileComputer
    {
        private string cachedSerialNumber;

        public EC55MobileComputer(Android.Content.Context context) : base(context)
        {
        }

        protected override string GetModelAndCode()
        {
            if ((int)Android.OS.Build.VERSION.SdkInt < 29) return base.GetModelAndCode();

            // The lookup runs only while the cache is null. A failure's "UNKNOWN" is cached as
            // well, so it is never retried. Example: model EC55 and serial S give "EC55-S".
            var serial = cachedSerialNumber ?? (cachedSerialNumber = GetSerialNumber());
            return Android.OS.Build.Model + "-" + serial;
        }

        private string GetSerialNumber()
        {
            try
            {
                var deviceCode = GetDeviceCode();
                if (ZebraAxis.CheckLicenseGrantedSerialAxi(deviceCode))
                {
                    return deviceCode;
                }

                return SerialNumber.GetSerialNumber(context, 5000).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                Log.Write("Zebra EC55 serialnumber error", e);
                return "UNKNOWN";
            }
        }

        public override bool HasArrows => false;
        public override bool HasKeyboard => false;
        public override bool HasNumericKeyboard => false;
    }
}
