/*
 * Describes a fixed-mount price checker: reverse-landscape orientation, a NullScanner reported as
 * a hardware scanner, a fixed manufacturer string, and an identifier in which the raw model name
 * becomes "P8". The key remapper is installed only when the lower-cased manufacturer and model
 * match one board, and GetActualEvents forwards each event to it.
 */
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.DeviceDependency;
using Android.Content;

namespace Alnotor.IntegrationsLib.Mertech
{
    class P8MobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        private BarcodeScanner _scanner; //initialized in getter!
        private BluetoothInterface _bluetooth; //initialized in getter!
        private Context _context;
        private readonly Func<KeyEvent, IEnumerable<KeyEvent>> _keyboardProcessor;

        public override bool IsHardwareScanner => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.ReverseLandscape;

        public override bool IsPriceChecker => true;

        protected override string GetModelAndCode()
        {
            string PhoneModel = Build.Model;

            // Replacement is case-insensitive and hits every occurrence. For model "rk3568_r", a
            // base result of "RK3568_R-42" would become "P8-42".
            return base.GetModelAndCode().Replace(PhoneModel, "P8", StringComparison.OrdinalIgnoreCase);
        }

        protected override string GetManufacturer()
        {
            return "Mertech";
        }

        public P8MobileComputer(Context context)
        {
            _context = context;
            string manufacturer = Build.Manufacturer.ToLowerInvariant(), phoneModel = Build.Model.ToLowerInvariant();

            // Both sides are lower-cased above, so this is an exact match on lower-case values;
            // any other board keeps a null processor.
            if (manufacturer.Equals("rockchip") && phoneModel.Equals("rk3568_r"))
            {
                this._keyboardProcessor = RockchipKeyProcessor.KeyEventProcessor_Rockchip;
            }
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                if (_scanner == null)
                    _scanner = new NullScanner();
                return _scanner;
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetooth == null)
                    _bluetooth = new BluetoothInterface();
                return _bluetooth;
            }
        }

        public IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
        {
            // Returns null for every event when the constructor installed no processor.
            if (_keyboardProcessor == null)
                return null;
            else return _keyboardProcessor(inputEvent);

        }
    }
}
