/*
 * Describes a TC20 device to the app. The constructor reads once whether Android reports a QWERTY
 * hardware keyboard. It also builds a scanner switcher from two factories: one makes a TC20Scanner
 * and the other makes a DataWedgeScannerBase and starts its Initialize. Scanner asks the switcher
 * on each read, and Bluetooth is created on first use. The cached keyboard flag drives all three
 * keyboard properties and the K marker in the model code.
 */
using System;
using Android.Content;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Symbol.XamarinEMDK;

namespace Alnotor.Compact.Core.Zebra
{
    public class TC20MobileComputer : MobileComputer
	{
		protected Context context;
		private readonly ScannerConnectionSwitcher<TC20Scanner, DataWedgeScannerBase> scannerSwitcher;
        private BluetoothInterface _bluetooth;

        /// <summary>
        /// True only when the current resource configuration reports a QWERTY keyboard; any other
        /// keyboard type, including none or a 12-key pad, gives false.
        /// </summary>
        public static bool isHardKB(Context ctx)
		{
			return ctx.Resources.Configuration.Keyboard == Android.Content.Res.KeyboardType.Qwerty;
		}

		public TC20MobileComputer(Context context)
		{
			this.context = context;
            // Read once here; nothing in this class updates hasKeyboard later, so the keyboard
            // properties and GetModelAndCode keep this first answer.
            this.hasKeyboard = isHardKB(context);

			this.scannerSwitcher = ScannerConnectionSwitcher.Create(
				context,
				() => new TC20Scanner(context),
				() =>
				{
					var scanner = new DataWedgeScannerBase(context, false);
					System.Threading.Tasks.Task.Factory.StartNew(async () => await scanner.Initialize()).Wait();
					return scanner;
				}, false, ConnectionMethod.DataWedge);
		}

		public override BarcodeScanner Scanner => scannerSwitcher.GetScanner();
		public override bool HasScannerObject => true;
		public override bool IsRfidSupported => RFD2000RfidReader.RfidConnected;

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetooth == null)
                {
                    _bluetooth = new BluetoothInterface();
                }
                return _bluetooth;
            }
        }

        /// <summary>
        /// The static initialization runs first so it has happened before each reader is
        /// constructed with this context.
        /// </summary>
        protected override RFID.RfidReader CreateRfidReaderObject()
		{
			RFD2000RfidReader.StaticInitialize();

			return new RFD2000RfidReader(context);
		}

        private bool hasKeyboard;
        public override bool HasNumericKeyboard
        {
            get
            {
                return hasKeyboard;
            }
        }

        public override bool HasKeyboard
        {
            get
            {
                return hasKeyboard;
            }
        }
        public override bool HasArrows
        {
            get
            {
                return hasKeyboard;
            }
        }

        protected override string GetModelAndCode()
        {
            // Joins the model, an optional K and the build serial, trims whitespace and then NUL
            // characters from both ends, and removes inner spaces; e.g. model "TC20", keyboard
            // present and serial " AB 12" give "TC20K-AB12".
            return (Android.OS.Build.Model + (hasKeyboard ? "K" : "") + "-" + Android.OS.Build.Serial).Trim().Trim(new char[] { '\0' }).Replace(" ", "");
        }
    }
}
