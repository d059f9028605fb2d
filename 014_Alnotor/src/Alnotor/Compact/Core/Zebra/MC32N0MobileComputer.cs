/*
 * Describes a handheld with hardware keys, arrows and a numeric pad, in portrait with
 * hard-keyboard mode on. Its scanner comes from a switcher that chooses between an MC32N0Scanner
 * factory and a DataWedge factory and is asked on each Scanner read. Bluetooth is created on first
 * use.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Android.Content.PM;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.Zebra
{
    public class MC32N0MobileComputer : MobileComputer
    {
        protected Context context;
        private readonly ScannerConnectionSwitcher<BarcodeScanner, DataWedgeScannerBase> scannerSwitcher;
        private bool _triedToInitializeScanner;

        public MC32N0MobileComputer(Context context_)
        {
            this.context = context_;
            // The parameter is named context_, so the context the DataWedge lambda reads is the
            // field. CreateEmdkScanner also reads that field, so it must be set before this call.
            this.scannerSwitcher = ScannerConnectionSwitcher.Create(context as Context, CreateEmdkScanner, () =>
            {
                DataWedgeScannerBase scanner = new DataWedgeScannerBase(context, false);
                // Wait is called on the StartNew task before the scanner is handed back, which
                // blocks the caller.
                Task.Factory.StartNew(async () => await scanner.Initialize()).Wait();
                return scanner;
            }, false, ConnectionMethod.DataWedge);
        }

        public override bool HasKeyboard => true;
        public override bool HasArrows => true;
        public override bool HasNumericKeyboard => true;

        private BluetoothInterface _bluetooth;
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

        private BarcodeScanner CreateEmdkScanner()
        {
            try
            {
                return new MC32N0Scanner(context);
            }
            catch (Java.Lang.NoClassDefFoundError e)
            {
                // When the MC32N0Scanner constructor throws NoClassDefFoundError, the error is
                // logged, a localized message is shown and the base class scanner stands in; other
                // exceptions propagate.
                Log.Write("MC32N0 Scanner ctor", e);
                Alnotor.CompactForms.MessageBox.Show(LR.Get(
                    "Error creating the EMDK scanner. The EmdkOSUpdateApp service pack may not be installed. You can't work with the scanner."));
                return base.Scanner;
            }
        }

        public override BarcodeScanner Scanner => this.scannerSwitcher.GetScanner();

        public override bool? EnableHardKeyboardMode => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Portrait;
    }
}
