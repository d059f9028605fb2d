/*
 * Identifies a PS20 Plus device as manufacturer "ZEBRA" with an identifier of the form
 * "PS20PLUS-<serial>".
 */
using Android.Content;
using Android.OS;
using Alnotor.Compact.Core.Zebra;
using Alnotor.Warehouse.Compact.DeviceDependency;
using System;

namespace Alnotor.Compact.Hardware.EmdkX.Zebra_PS20_PLUS
{
    public class PS20PlusMobileComputer : ZebraMobileComputer
    {
        public PS20PlusMobileComputer(Context context) : base(context)
        {
        }

        protected override string GetManufacturer()
        {
            return "ZEBRA";
        }

        protected override string GetModelAndCode()
        {
            var model = "PS20PLUS";
            string mobileCode;
            // API level 26 and below read Build.Serial directly; newer levels call
            // Build.GetSerial, which can throw, for example without the needed permission.
            if ((int)Build.VERSION.SdkInt <= 26)
            {
                mobileCode = Build.Serial;
            }
            else
            {
                try
                {
                    mobileCode = Build.GetSerial();
                }
                catch (Exception)
                {
                    mobileCode = "#DEFAULTSERIALNEEDED#";
                }
            }
            // For example, serial "XYZ" gives "PS20PLUS-XYZ", and a failed read gives
            // "PS20PLUS-#DEFAULTSERIALNEEDED#".
            return model + "-" + mobileCode;
        }
    }
}
