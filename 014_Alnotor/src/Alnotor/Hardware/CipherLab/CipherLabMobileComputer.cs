/*
 * Base for a family of Android handhelds that supplies the scanner, the Bluetooth interface and
 * the device identity strings. The loud scanner is built in the constructor, and Bluetooth is
 * built on first access and then reused. Serial numbers come from system properties, read by
 * reflection on the hidden android.os.SystemProperties class. The model string depends on the
 * Android major version: from 10 up it is the build model joined to that serial, and below 10 it
 * is the base value with one token rewritten.
 */
using Android.Content;
using Android.Text;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Hardware.CipherLab
{
    public abstract class CipherLabMobileComputer : MobileComputer
    {
        protected Context context;
        protected BarcodeScanner scanner;
        protected BluetoothInterface bluetooth;

        protected CipherLabMobileComputer(Context context)
        {
            this.context = context;
            // Built eagerly, so Scanner returns this instance from construction on unless a
            // subclass replaces the field.
            this.scanner = new CipherLabLoudScanner(context);
        }

        public override BluetoothInterface Bluetooth
        {
            get { return bluetooth ??= new BluetoothInterface(); }
        }

        public override BarcodeScanner Scanner => scanner;

        #region GetSystemProperty

        /// <summary>
        /// Calls the one-argument get; any reflection failure is swallowed and the empty string set
        /// beforehand is returned.
        /// </summary>
        public static string GetBuildVersion()
        {
            var version = new Java.Lang.String(string.Empty);
            try
            {
                Java.Lang.Class c = Java.Lang.Class.ForName("android.os.SystemProperties");

                version = (Java.Lang.String)c.GetMethod("get", new Java.Lang.Class[] { Java.Lang.Class.FromType(typeof(Java.Lang.String)) }).Invoke(c, new Java.Lang.Object[] { "ro.custom.build.version" });
            }
            catch { }
            return version.ToString();
        }

        public string GetSerialNumber()
        {
            string serial = GetSystemProperty("persist.sys.devceinfo.serialnumber");
            // The second key is read only when the first gives an empty value or the "unknown"
            // default that GetSystemProperty passes in, so the result can still be "unknown" or
            // empty.
            if (TextUtils.IsEmpty(serial) || serial.Equals("unknown"))
            {
                serial = GetSystemProperty("persist.sys.deviceinfo.serialnumber");
            }
            return serial;
        }

        public string GetSystemProperty(string key)
        {
            try
            {
                Java.Lang.Class c = Java.Lang.Class.ForName("android.os.SystemProperties");

                // A missing key yields the default "unknown", while a reflection failure yields an
                // empty string instead.
                return (string)c.GetMethod("get", new Java.Lang.Class[] { Java.Lang.Class.FromType(typeof(Java.Lang.String)), Java.Lang.Class.FromType(typeof(Java.Lang.String)) })
                    .Invoke(c, new Java.Lang.Object[] { key, "unknown" });
            }
            catch
            {
                return "";
            }
        }
        #endregion

        public int GetVersionAndroid()
        {
            string s = Android.OS.Build.VERSION.Release;
            // Keeps only the major part: "8.1.0" gives 8 and "10" gives 10. A release that does
            // not parse gives -1, which sends GetModelAndCode to its pre-10 branch.
            var index = s.IndexOf(".");
            if (index != -1)
            {
                s = s.Substring(0, index);
            }

            return int.TryParse(s, out int version) ? version : -1;
        }

        protected override string GetDeviceIdInternal()
        {
            var id = base.GetDeviceIdInternal();

            // Null or empty ids are returned untouched, so Replace is never called on null.
            if (string.IsNullOrEmpty(id))
            {
                return id;
            }

            // note: FOR COMPATIBILITY
            return id.Replace("Mobiwire", "CipherLab");
        }

        protected override string GetModelAndCode()
        {
            var version = GetVersionAndroid();
            return (version >= 10
                        ? Android.OS.Build.Model + "-" + GetSerialNumber()
                        : base.GetModelAndCode().Replace("RS51_HS", "RS51HS")
                   );
        }
    }
}
