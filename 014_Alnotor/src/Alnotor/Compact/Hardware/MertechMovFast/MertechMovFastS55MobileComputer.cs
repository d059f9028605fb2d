/*
 * Describes one handheld model for the rest of the app. Its model and manufacturer names come from
 * two case-insensitive lookup tables, and anything not in them falls back to the base class. The
 * scanner and Bluetooth objects are built on first access and then reused. The constructor runs a
 * one-time setup notice that depends on a shared first-run preference. The scanner itself is an
 * existing class from another hardware namespace, built with three fixed integers.
 */
using Android.Content;
using Android.OS;
using Alnotor.Compact.Hardware.Atol.Sigma;
using Alnotor.Compact.Hardware.Atol.SmartSlim;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Preferences;
using System;
using System.Collections.Generic;
using System.Threading;
using static Alnotor.Compact.PocketConsoleHostedApplication;

namespace Alnotor.Compact.Hardware.MertechMovFast
{
    public class MertechMovFastS55MobileComputer : MobileComputer
    {
        private const string METRTECH_MANUFACRUTER = "MERTECH";
        private const string MOVFAST_MANUFACRUTER = "Movfast";

        /// <summary>
        /// Replaces Build.Model with a display name. Because the comparer ignores case, "RANGER2"
        /// also gives "MovfastS55", while any model not listed goes to base.GetHardwareModel().
        /// </summary>
        private readonly Dictionary<string, string> _productDeviceModel = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
        {
            { "Ranger2","MovfastS55" } ,
        };
        /// <summary>
        /// Maps the reported manufacturer "Movfast", in any letter case, to "MERTECH"; any other
        /// manufacturer goes to base.GetManufacturer().
        /// </summary>
        private readonly Dictionary<string, string> _productDeviceManufacturer = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
        {
            { MOVFAST_MANUFACRUTER ,  METRTECH_MANUFACRUTER } ,
           
        };
        
        private readonly Context _context;
        private BarcodeScanner _scanner;

        private BluetoothInterface _bluetoothInterface;

        public MertechMovFastS55MobileComputer(Context context)
        {
            _context = context;
            RunFirstRunMessage();
        }

        /// <summary>
        /// Built on the first read and cached in _scanner, so every later read returns the same
        /// instance; the three integers are passed through as given.
        /// </summary>
        public override BarcodeScanner Scanner => _scanner ?? (_scanner = new AtolSmartSlimScannerE3(_context, 
            280, 
            141,
            281 ));
        public override BluetoothInterface Bluetooth => _bluetoothInterface ?? (_bluetoothInterface = new BluetoothInterface());

        protected override string GetHardwareModel()
        {
            if (_productDeviceModel.ContainsKey(Android.OS.Build.Model))
            {
                return _productDeviceModel[Android.OS.Build.Model];
            }
            return base.GetHardwareModel();
        }

        protected override string GetManufacturer()
        {
            if (_productDeviceManufacturer.ContainsKey(Android.OS.Build.Manufacturer))
            {
                return _productDeviceManufacturer[Android.OS.Build.Manufacturer];
            }
            return base.GetManufacturer();
        }
        private const string _messageAboutSettings = "To work the scanner, you need launch the \"Barcode Utility\" application - \"Function settings\" - \"Barcode data output mode\" - \"Output to broadcast\". " +
            "After these steps, the scanner will be configured.";

        private void RunFirstRunMessage()
        {
            // The flag is cleared as soon as the message is queued, not when the user closes it,
            // so the notice is attempted once even if it never shows.
            if (PreferenceUtils.Instance.IsFirstRun)
            {
                ShowMessage(_messageAboutSettings);
                PreferenceUtils.Instance.IsFirstRun = false;
            }
        }

        private void ShowMessage(string message)
        {
            // Queued to the thread pool so the constructor returns without waiting for the box; it
            // uses Alnotor.Common.Context rather than the context given to the constructor.
            ThreadPool.QueueUserWorkItem(o =>
            {
            
                MessageBox.Show(Alnotor.Common.Context, LR.Get(message), LR.Get("Initial setup"), MessageBoxButtons.OK);
            });
        }


    }
}
