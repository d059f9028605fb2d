/*
 * Describes a fixed-mount price checker: a NullScanner with the hardware-scanner flag set,
 * landscape orientation, a fixed manufacturer string, and an identifier whose model part is
 * replaced by "P10". On three known board identities the constructor installs the shared key
 * remapper, which GetActualEvents then applies to each key event.
 */
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.DeviceDependency;


namespace Alnotor.IntegrationsLib.Mertech
{
    class MertechP10MobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        private BarcodeScanner _scanner; //initialized in getter!
        private BluetoothInterface _bluetooth; //initialized in getter!
        private readonly Func<KeyEvent, IEnumerable<KeyEvent>> _keyboardProcessor;

        public override bool IsHardwareScanner => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;

        public override bool IsPriceChecker => true;

        protected override string GetModelAndCode()
        {
            // Each case-insensitive occurrence of Build.Model in the base identifier is replaced.
            // For model "mertech p10", a base result starting "MERTECH P10-" would start "P10-".
            return base.GetModelAndCode().Replace(Build.Model, "P10", StringComparison.OrdinalIgnoreCase);
        }

        protected override string GetManufacturer()
        {
            return "Mertech";
        }

        public MertechP10MobileComputer()
        {
            string manufacturer = Build.Manufacturer.ToLowerInvariant(), phoneModel = Build.Model.ToLowerInvariant();

            // The two checks are independent and install the same processor; a device matching
            // neither leaves the field null.
            if (manufacturer.Equals("unknown") && phoneModel.Equals("rk3288_android10"))
            {
                this._keyboardProcessor = RockchipKeyProcessor.KeyEventProcessor_Rockchip;
            }

            if (manufacturer.Equals("rockchip") && (phoneModel.Equals("rk3568_r103wa_mipi") || phoneModel.Equals("mertech p10")))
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
            // With no processor installed this returns null for every event. Otherwise it returns
            // the processor's single-element result.
            if (_keyboardProcessor == null)
                return null;
            else return _keyboardProcessor(inputEvent);
        }
    }
}
