/*
 * Supplies device facts to the barcode service. These are the manufacturer, the model, an
 * identifier string and whether the unit has arrow keys, plus fixed defaults for battery,
 * keyboards and action bar that subclasses override. GetModelAndCode builds the identifier from
 * the build serial, or else from the telephony ID and then the Wi-Fi MAC, and moves on when either
 * source throws. Initialize, Reinitialize, Wakeup, OnBeginCheckConnection and Dispose(bool) are
 * empty hooks. The service falls back to this base when its factory returns null, and the stub
 * forwards its calls here.
 */
using System;
using System.Text;
using Android.OS;
using Android.Telephony;
using Java.Lang.Reflect;
using Com.Alnotor.Barcoding;
using Class = Java.Lang.Class;
using Exception = System.Exception;

namespace Alnotor.Barcoding.Remote
{
	public class RemoteBarcodeDeviceBase : IRemoteBarcodeDevice, IDisposable
    {
        public const string defaultSerialNeededMarker = "#DEFAULTSERIALNEEDED#";
        public const string ERRORID = "ERRORID";

        public RemoteBarcodeDeviceBase()
        {
        }

        ~RemoteBarcodeDeviceBase()
        {
            Dispose(false);
        }


        /// <summary>
        /// Defaults to a full battery. The stub reports 0 only when there is no device object at
        /// all.
        /// </summary>
        public virtual int BatteryLifePercent
        {
            get { return 100; }
        }

        public virtual bool ForceHideActionBar
        {
            get { return false; }
        }

        public virtual bool HasArrows
        {
            get { return OldHasArrows(); }
        }

        /// <summary>
        /// Returns true only for a fixed list of exact manufacturer and model pairs. It compares
        /// the full, untrimmed Build.Manufacturer, not GetManufacturer, so any difference in either
        /// string gives false.
        /// </summary>
        bool OldHasArrows() {
            string maker;
            string  model;
            maker = Build.Manufacturer;

            switch (maker) {
                case "Motorola Solutions":    
                    if (Build.Model == "MC32N0")
                        return true;
                    break;

                case "PiTECH":
                    if (Build.Model == "LPT82")
                        return true;
                    break;

                case "alps": 
                    model = Build.Model;
                                      
                    if (model == "ww808_emmc" || model == "magcomm82_slt_cb_kk")
                        return true;
                    break;

                case "Daishin": 
                    if (Build.Model == "DS5_AX")
                        return true;
                    break;
            }

            return false;
        }

        public virtual bool HasKeyboard
        {
            get { return false; }
        }

        public virtual bool HasNumericKeyboard
        {
            get { return false; }
        }

        /// <summary>
        /// Trims the name and keeps only the first space-separated word, so " Acme Labs " becomes
        /// "Acme". A null or empty manufacturer yields an empty string.
        /// </summary>
        public virtual string GetManufacturer()
        {
            if (string.IsNullOrEmpty(Build.Manufacturer))
            {
                return string.Empty;
            }
            return Build.Manufacturer.Trim().Split(' ')[0];

        }
        /// <summary>
        /// Keeps ASCII letters, digits, '-', '_', '@' and '.', and drops every other character, so
        /// "ab:cd 12#" becomes "abcd12". char.IsDigit also admits non-ASCII decimal digits, and a
        /// null id throws once the loop starts.
        /// </summary>
        string CleanupDeviceIdInternal(String id)
        {
            // remove all not english characters from input id
            StringBuilder sb = new StringBuilder(); 
            foreach (var c in id)
            {
                if (IsAllowedChar(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        public virtual String CleanupDeviceId(String deviceId){
            return CleanupDeviceIdInternal(deviceId);
        }

        bool IsAllowedChar(char c) {
            if ( char.IsDigit ( c )  ) { return true; }
            if ( c >='A' && c <='Z')   { return true; }
            if ( c >='a' && c <='z')   { return true; }
            if ( c =='-')              { return true; } 
            if ( c =='_')              { return true; } 
            if ( c =='@')              { return true; } 
            if ( c =='.')              { return true; } 
            return false;
        }

        public virtual string GetDeviceName()
        {
            return Build.Device;
        }

		/// <summary>
		/// A null service cast makes tm.DeviceId throw. GetModelAndCode catches any exception from
		/// this method and then tries the Wi-Fi MAC.
		/// </summary>
		protected string GetTelephoneId()
		{
            TelephonyManager tm = Common.Context.GetSystemService(Android.Content.Context.TelephonyService) as TelephonyManager;
            return tm.DeviceId;
		}

        /// <summary>
        /// Calls the static android.os.SystemProperties.get(String) by reflection, so it invokes
        /// with a null target. Any failure is logged and ERRORID is returned instead of throwing.
        /// </summary>
        protected string GetSerialAsSystemProperty() 
        {
            try
            {
                Method declaredMethod = Class.ForName("android.os.SystemProperties").GetDeclaredMethod("get", Class.FromType(typeof(Java.Lang.String)));
                declaredMethod.Accessible = true;
                return (string)declaredMethod.Invoke(null, "ro.serialno");
            }
            catch (System.Exception ex)
            {
                Android.Util.Log.Error("AlnotorPlatform", "Error " + ex.Message);
            }
            return ERRORID;
        }

        protected string GetWiFiMac()
        {
            Android.Net.Wifi.WifiManager wifiMan = Common.Context.GetSystemService(Android.Content.Context.WifiService) as Android.Net.Wifi.WifiManager;
            // Strips the colons, so "aa:bb:cc:dd:ee:ff" gives "aabbccddeeff".
            return wifiMan.ConnectionInfo.MacAddress.Replace(":","");
        }


        public virtual string GetModelAndCode()
        {
            var serial = Build.Serial;
            var model = Build.Model;

            // Uses the build serial directly only when its upper-cased form contains
            // "0123456789ABCDEF" and it is not one of the two all-zero strings. Every other serial
            // takes the fallback chain.
            if (!serial.ToUpper().Contains("0123456789ABCDEF") || serial == "0000000000" || serial == "0000000000000000")
            {
               
                var info = "";
                try { info = GetTelephoneId(); }
                catch (System.Exception ex) { Log.Write("GetTelephoneId: ", ex); }

                if (String.IsNullOrWhiteSpace(info))
                {
                    try { info = GetWiFiMac(); }
                    catch (System.Exception ex) { Log.Write("GetWiFiMac: ", ex); }
                }

                if (String.IsNullOrWhiteSpace(info))
                    info = "Error[" + serial + "]";

                // Removes surrounding whitespace, then null characters at the ends, then every
                // space. For example, model "TC 5" with info "AB12" yields "TC5-AB12".
                return (model + "-" + info).Trim().Trim('\0').Replace(" ", "");
            }
            else
            {
                return (model + "-" + serial).Trim().Trim('\0').Replace(" ", "");
            }
        }


        public virtual void Initialize()
        {
        }

        public virtual void OnBeginCheckConnection()
        {
        }

        public virtual void Reinitialize()
        {
        }

        public virtual void Wakeup()
        {
        }

        /// <summary>
        /// Suppresses finalization before running the disposing path, so Dispose(false) does not
        /// follow later for this object.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
