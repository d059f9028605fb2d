/*
 * Describes a WT6000 device, which uses a single WT6000Scanner created in the constructor instead
 * of a connection switcher, and reports itself as not a hardware scanner. Construction first
 * stores Data Wedge as the scanner connection preference if none is set. It then creates the
 * scanner and the input manager and scans the attached input devices. The keyboard properties
 * rescan the devices on every read, copying the flags of the matching entry from a fixed list of
 * known external keyboards. On API level 29 and above the model code uses a serial that is
 * resolved once and cached.
 */
using System;
using Android.Content;
using Android.Hardware.Input;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Compact.Hardware.Zebra.WT6000;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using System.Linq;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Alnotor.Compact.Hardware.DataWedge;

namespace Alnotor.Compact.Core.Zebra
{
    public class WT6000MobileComputer : MobileComputer
    {
        protected Context context;
        private BluetoothInterface bluetooth;
        private WT6000Scanner _wt6000Scanner;
        private string cachedSerialNumber;
        private InputManager inputManager;
        /// <summary>
        /// Known external keyboards, matched by input device name; only the first match found
        /// decides the three keyboard flags.
        /// </summary>
        private System.Collections.Generic.List<ExternalKeyboard> externalKeyboards;

        /// <summary>
        /// Commit runs even when the key already exists and nothing was added; a false result
        /// aborts construction with an exception.
        /// </summary>
        private void SetDataWedge(Context context)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(context);
            var editor = prefs.Edit();
            if (!prefs.Contains("scanner_connection_method"))
            {
                editor.PutString("scanner_connection_method", "Data Wedge");
            }

            if (!editor.Commit())
            {
                throw new Exception("Can't write scanner_connection_method");
            }
        }

		/// <summary>
		/// Keeps the base device code when ZebraAxis accepts it; otherwise it blocks on the
		/// asynchronous SerialNumber lookup.
		/// </summary>
		private string GetSerialNumber()
		{
            string serial = base.GetDeviceCode();

            if (ZebraAxis.CheckLicenseGrantedSerialAxi(serial))
            {
                return serial;
            }

            return SerialNumber.GetSerialNumber(context, 5000).GetAwaiter().GetResult();
        }

        public WT6000MobileComputer(Context context)
        {
            this.externalKeyboards = new System.Collections.Generic.List<ExternalKeyboard>
                {
                    new ExternalKeyboard("wt6k-ext-kbd").setHasArrow(true).setHasKeyboard(true).setHasNumericKeyboard(true),
                };

            // Uses the parameter, because this.context is not assigned until the next statement.
            SetDataWedge(context);

            this.context = context;
            this._wt6000Scanner = new WT6000Scanner(context);
            inputManager = (InputManager)context.GetSystemService(Context.InputService);

            // Must come after the inputManager assignment, because CheckExternalKeyboard reads
            // that field.
            CheckExternalKeyboard();
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                return _wt6000Scanner;
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (bluetooth == null)
                {
                    bluetooth = new BluetoothInterface();
                }
                return bluetooth;
            }
        }

        private bool hasArrows, hasKeyboard, hasNumericKeyboard;
        /// <summary>
        /// Each keyboard property rescans the devices, so a keyboard attached after construction is
        /// picked up on the next read.
        /// </summary>
        public override bool HasArrows
        {
            get
            {
                CheckExternalKeyboard();

                return hasArrows;
            }
        }
        public override bool HasKeyboard
        {
            get
            {
                CheckExternalKeyboard();

                return hasKeyboard;
            }
        }
        public override bool HasNumericKeyboard
        {
            get
            {
                CheckExternalKeyboard();

                return hasNumericKeyboard;
            }
        }

        /// <summary>
        /// Holds a name plus three capability flags; the setters return the same instance so they
        /// can be chained in the list initializer.
        /// </summary>
        private class ExternalKeyboard
        {
            private string name;

            public bool hasArrows = false;
            public bool hasKeyboard = false;
            public bool hasNumericKeyboard = false;

            public ExternalKeyboard(string Name)
            {
                this.name = Name;
            }
            public string Name
            {
                get { return name; }
            }

            public ExternalKeyboard setHasArrow(bool has)
            {
                hasArrows = has;
                return this;
            }

            public ExternalKeyboard setHasKeyboard(bool has)
            {
                hasKeyboard = has;
                return this;
            }

            public ExternalKeyboard setHasNumericKeyboard(bool has)
            {
                hasNumericKeyboard = has;
                return this;
            }
        }

        /// <summary>
        /// Walks the device ids from last to first. First throws InvalidOperationException when no
        /// known keyboard has the device's name, and the catch moves on to the next id. The first
        /// match copies its flags and stops the loop. With no match the fields keep their previous
        /// values, which stay false until something has matched.
        /// </summary>
        private void CheckExternalKeyboard()
		{
            var in_id = inputManager.GetInputDeviceIds();
            for (int i = in_id.Length - 1; i >= 0; i--)
            {
                var device = inputManager.GetInputDevice(in_id[i]);
                try
                {
                    var keyboard = externalKeyboards.First(Keyboard => Keyboard.Name == device.Name);
                    hasArrows = keyboard.hasArrows;
                    hasKeyboard = keyboard.hasKeyboard;
                    hasNumericKeyboard = keyboard.hasNumericKeyboard;
                    break;
                }
                catch (System.InvalidOperationException)
                {
                    continue;
                }
            }
        }

        public override bool IsHardwareScanner
        {
            get
            {
                return false;
            }
        }
        
        public override ScreenOrientation? PreferredScreenOrientation
        {
            get
            {
                return ScreenOrientation.Landscape;
            }
        }

        public override bool? PreferredLeftMenuLandscapeHidden
        {
            get { return true; }
        }

        /// <summary>
        /// Below API level 29 the base model code is used; otherwise the serial is cached after the
        /// first non-null lookup.
        /// </summary>
        protected override string GetModelAndCode()
        {
            if ((int)Build.VERSION.SdkInt < 29)
            {
                return base.GetModelAndCode();
            }

            return Build.Model + "-" + (cachedSerialNumber ?? (cachedSerialNumber = GetSerialNumber()));
        }
    }
}
