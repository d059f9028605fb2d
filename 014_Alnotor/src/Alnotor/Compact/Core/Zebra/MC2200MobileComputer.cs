/*
 * Describes a handheld with hardware keys, arrows and a numeric pad, kept in portrait with
 * hard-keyboard mode on. Its scanner comes from a switcher holding an EMDK factory and a DataWedge
 * factory, and every Scanner read asks the switcher. On Android Q and later, the device identifier
 * joins the model name to a cached serial.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Android.Content.PM;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.Zebra
{
    public class MC2200MobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        protected Context context;
        private readonly ScannerConnectionSwitcher<BarcodeScanner, DataWedgeScannerBase> scannerSwitcher;

        public MC2200MobileComputer(Context context)
        {
            this.context = context;
            // CreateEmdkScanner reads the context field rather than the argument, so the field is
            // assigned before the switcher is built.
            this.scannerSwitcher = ScannerConnectionSwitcher.Create(context, CreateEmdkScanner, () =>
            {
                DataWedgeScannerBase scanner = new DataWedgeScannerBase(context, false);
                // Initialize is launched via Task.Factory.StartNew, and Wait is called before the
                // scanner is returned, so this factory blocks its caller.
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
                return new EmdkXScannerBase(context, false);
            }
            catch (Java.Lang.NoClassDefFoundError e)
            {
                // Only NoClassDefFoundError is handled here: it is logged, a localized message is
                // shown and the base class scanner is returned instead; any other exception
                // propagates.
                Log.Write("MC2200 Scanner ctor", e);
                Alnotor.CompactForms.MessageBox.Show(LR.Get(
                    "Error creating the EMDK scanner. The package may not be installed" +
                        "обновления EmdkOSUpdateApp. Работа со сканером невозможна."));
                return base.Scanner;
            }
        }

        public override BarcodeScanner Scanner => this.scannerSwitcher.GetScanner();

        public override bool? EnableHardKeyboardMode => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Portrait;

        private string cachedSerial;
        private string GetSerial()
        {
            var deviceCode = base.GetDeviceCode();
            if (ZebraAxis.CheckLicenseGrantedSerialAxi(deviceCode))
                return deviceCode;

            // Reached when the license check rejects the device code; this blocks the calling
            // thread until the asynchronous lookup finishes.
            return SerialNumber.GetSerialNumber(context, 5000).GetAwaiter().GetResult();
        }

        protected override string GetModelAndCode()
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.Q)
                return base.GetModelAndCode();

            // The serial is fetched on the first call and kept once it is non-null; a null result
            // is fetched again on the next call. For model M and serial S, the result is "M-S".
            return Build.Model + "-" + (cachedSerial ?? (cachedSerial = GetSerial()));
        }

        public IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
        {
            // Each input key event yields exactly one output event, the one ReplaceEscWithBack
            // returns.
            yield return inputEvent.ReplaceEscWithBack();
        }
    }
}
