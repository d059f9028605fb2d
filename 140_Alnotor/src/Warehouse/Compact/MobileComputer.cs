using System;
using System.Drawing;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// The terminal the client runs on. CommonDevice.Current is the first subclass found in an
    /// Alnotor.Compact.Core.*.dll driver beside the program, else this class itself: a plain computer with
    /// a keyboard, whose scanner is the keyboard wedge (codes typed fast enough, caught by the forms), no
    /// camera, video, Bluetooth, network monitor, RFID reader or built-in cash register. Written from its
    /// callers: the client's forms and actions and the drivers that override it.
    /// </summary>
    public class MobileComputer : IDisposable
    {
        private AudioPlayer audioPlayer;
        private BarcodeScanner scanner;

        /// <summary>Raised with each code the device scanner reads.</summary>
        public event EventHandler<ScanEventArgs> Scan
        {
            add { if (Scanner != null) Scanner.Scan += value; }
            remove { if (Scanner != null) Scanner.Scan -= value; }
        }

        public virtual BarcodeScanner Scanner
        {
            get { return scanner ?? (scanner = new KeyboardWedgeScanner()); }
        }

        public virtual AudioPlayer AudioPlayer
        {
            get { return audioPlayer ?? (audioPlayer = new AudioPlayer()); }
        }

        public virtual BluetoothInterface Bluetooth
        {
            get { return null; }
        }

        public virtual PhotoImager PhotoImager
        {
            get { return null; }
        }

        public virtual VideoPlayer VideoPlayer
        {
            get { return null; }
        }

        public virtual NetworkManager NetworkInfo
        {
            get { return null; }
        }

        /// <summary>The RFID reader the device carries, null when it has none.</summary>
        public virtual object Rfid { get; set; }

        public virtual Rectangle Screen
        {
            get { return System.Windows.Forms.Screen.PrimaryScreen.Bounds; }
        }

        public virtual bool HasKeyboard
        {
            get { return true; }
        }

        public virtual bool HasArrows
        {
            get { return true; }
        }

        public virtual bool HasNumericKeyboard
        {
            get { return true; }
        }

        /// <summary>True on a device without keys, where the forms hide their keyboard shortcuts.</summary>
        public bool NoKeyboard
        {
            get { return !HasKeyboard && !HasNumericKeyboard; }
        }

        public virtual bool IsPriceChecker
        {
            get { return false; }
        }

        public virtual bool IsHardwareScanner
        {
            get { return false; }
        }

        public void TurnOnScanner()
        {
            if (Scanner != null)
                Scanner.TurnOn();
        }

        public void TurnOffScanner()
        {
            if (Scanner != null)
                Scanner.TurnOff();
        }

        public virtual string GetDeviceId()
        {
            return CleanupDeviceId(GetDeviceIdInternal());
        }

        /// <summary>Drops the characters a device id may not carry (separators of the licence files).</summary>
        protected virtual string CleanupDeviceId(string deviceId)
        {
            if (deviceId == null)
                return null;
            return deviceId.Replace(" ", "").Replace(";", "").Replace("|", "");
        }

        protected virtual string GetManufacturer()
        {
            return "";
        }

        protected virtual string GetModelAndCode()
        {
            return GetManufacturer();
        }

        /// <summary>The device's own code (the Android drivers' serial; the plain computer's is its id).</summary>
        public virtual string GetDeviceCode()
        {
            return GetDeviceId();
        }

        public virtual string GetDeviceName()
        {
            return System.Environment.MachineName;
        }

        public virtual int GetBatteryLifePercent()
        {
            return 100;
        }

        /// <summary>Called when the device wakes up or the user is active again.</summary>
        public virtual void Wakeup()
        {
        }

        /// <summary>Keeps the device awake while a document is saved (TurnOnSuspending lets it sleep again); a plain
        /// computer is not suspended by the client.</summary>
        public static void TurnOffSuspending()
        {
        }

        public static void TurnOnSuspending()
        {
        }

        /// <summary>True on a device whose only cash register is its own built-in one (the drivers that have one
        /// override the four members below); a plain computer has none.</summary>
        public virtual bool IsBuiltInCashRegisterOnly
        {
            get { return false; }
        }

        public virtual ICashRegister GetBuiltInCashRegisterSettings()
        {
            return null;
        }

        public virtual CashRegisterDeviceView GetBuiltInCashRegisterDeviceView()
        {
            return null;
        }

        public virtual CashRegister CreateBuiltInCashRegister()
        {
            return null;
        }

        /// <summary>The register behind a device view (the built-in one without a view), connected and checked.</summary>
        public CashRegister GetCashRegister(CashRegisterDeviceView deviceView = null)
        {
            return CashRegister.LoadCashRegisterDll(deviceView, null);
        }

        /// <summary>The register of the device view a template names (CREnvironmentUtils), with the configured settings.</summary>
        public CashRegister GetCashRegister(string cashRegister)
        {
            return CashRegister.LoadCashRegisterDll(cashRegister, (string)null);
        }

        /// <summary>Called before the client checks its connection to the server.</summary>
        public virtual void OnBeginCheckConnection()
        {
        }

        public virtual void Dispose()
        {
            if (scanner != null)
                scanner.Dispose();
            if (audioPlayer != null)
                audioPlayer.Dispose();
        }

        /// <summary>
        /// The scanner of a plain computer: a keyboard-wedge reader types the code and Enter into the focused
        /// form, which tells it from typing by its speed (Form, FormControl); nothing is to turn on.
        /// </summary>
        private class KeyboardWedgeScanner : BarcodeScanner
        {
            private bool turnedOn;

            public override bool IsTurnedOn
            {
                get { return turnedOn; }
            }

            public override bool ShowScanButton
            {
                get { return false; }
            }

            protected override void TurnOnInternal()
            {
                turnedOn = true;
            }

            protected override void TurnOffInternal()
            {
                turnedOn = false;
            }
        }

        /// <summary>Gives the device's signal of the number (the drivers' vibration or sound); a plain computer has none.</summary>
        public virtual void Signal(int signalNumber)
        {
        }

        /// <summary>True where the device's scanner is an object of its own (a driver's SDK or service), which the
        /// Android drivers that have one say; the plain computer's keyboard wedge is not.</summary>
        public virtual bool HasScannerObject
        {
            get { return false; }
        }

        /// <summary>The screen orientation, left menu and action bar the device prefers (null leaves them to the
        /// user): the Android forms read them, the WinForms client does not.</summary>
        public virtual Android.Content.PM.ScreenOrientation? PreferredScreenOrientation
        {
            get { return null; }
        }

        public virtual bool? PreferredLeftMenuLandscapeHidden
        {
            get { return null; }
        }

        /// <summary>Whether the device has scan trigger keys, and which key codes they send (the Android forms start a
        /// scan on them).</summary>
        public virtual bool IsSupportHardwareTriggerKey
        {
            get { return false; }
        }

        public virtual bool IsTriggerKey(int keycode)
        {
            return false;
        }

        /// <summary>The device's own id (GetDeviceId cleans it up): the drivers read it from their SDK.</summary>
        protected virtual string GetDeviceIdInternal()
        {
            return System.Environment.MachineName;
        }

        /// <summary>The Android forms' other device preferences (null leaves them to the default): the action bar hidden
        /// and the font sizes; whether the scanner types its codes as keys, and the text a key event stands for (null:
        /// the forms' own); the kiosk lock the device enters and leaves. The Android drivers override them, the
        /// WinForms client reads none.</summary>
        public virtual bool? PreferredActionBarHidden
        {
            get { return null; }
        }

        public virtual float[] PreferredFontSizes
        {
            get { return null; }
        }

        public virtual bool ScannerEmulateKeyboard
        {
            get { return false; }
        }

        public virtual string KeyEventToString(Android.Views.KeyEvent keyEvent)
        {
            return null;
        }

        public virtual void EnterLockMode()
        {
        }

        public virtual void ExitLockMode()
        {
        }

        /// <summary>The hardware model the driver reports (AndroidMobileComputer's is Android's); a plain computer has
        /// none.</summary>
        protected virtual string GetHardwareModel()
        {
            return "";
        }

        /// <summary>The device's serial, Android's system property ro.serialno read through the hidden SystemProperties
        /// class (as 004's plug-in device base reads it), "ERRORID" where it cannot be read.</summary>
        protected string GetSerialAsSystemProperty()
        {
            try
            {
                Java.Lang.Reflect.Method get = Java.Lang.Class.ForName("android.os.SystemProperties").GetDeclaredMethod("get", Java.Lang.Class.FromType(typeof(Java.Lang.String)));
                get.Accessible = true;
                return (string)get.Invoke(null, "ro.serialno");
            }
            catch (System.Exception ex)
            {
                Android.Util.Log.Error("AlnotorPlatform", "Error " + ex.Message);
            }
            return "ERRORID";
        }

        /// <summary>The device's model, as the Android drivers compare it ("TC55").</summary>
        public string DeviceName
        {
            get { return GetHardwareModel(); }
        }

        /// <summary>Whether the device runs Android (the Android drivers that say so override it; nothing asks it here).</summary>
        public virtual bool IsAndroid => false;

        /// <summary>Whether the Android forms take the hardware keyboard's keys as typed (the drivers of devices with
        /// a keyboard say true; nothing reads it here); null, the forms' default.</summary>
        public virtual bool? EnableHardKeyboardMode => null;
    }
}
