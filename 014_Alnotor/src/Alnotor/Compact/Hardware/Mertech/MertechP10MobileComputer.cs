/*
 * Describes a landscape price-checker device with a hardware scanner, a NullScanner and a
 * Bluetooth interface, each created lazily. Key events pass through GetActualEvents, which applies
 * the processor given at construction, and the reported model name is rewritten to P10.
 */
using Android.Content.PM;
using Android.Views;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using System;
using System.Collections.Generic;

namespace Alnotor.Compact.Hardware.Mertech
{
    internal class MertechP10MobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetooth;

        /// <summary>
        /// May be null; the factory supplies the RK3568_R processor in both of its P10 branches.
        /// </summary>
        private readonly Func<KeyEvent, IEnumerable<KeyEvent>> _keyboardProcessor;

        public MertechP10MobileComputer(Func<KeyEvent, IEnumerable<KeyEvent>> keyboardProcessor)
        {
            _keyboardProcessor = keyboardProcessor;
        }

        public override bool IsHardwareScanner => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;

        public override bool IsPriceChecker => true;

        protected override string GetModelAndCode()
        {
            // Replaces the raw Build.Model text, ignoring case, wherever it appears in the base
            // result; if the base result does not contain it, the string comes back unchanged.
            return base.GetModelAndCode().Replace(Android.OS.Build.Model, "P10", StringComparison.OrdinalIgnoreCase);
        }

        protected override string GetManufacturer()
        {
            return "Mertech";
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
            // Without a processor, the input is wrapped unchanged in a new one-element list.
            if (_keyboardProcessor != null)
                return _keyboardProcessor(inputEvent);

            return new List<KeyEvent> { inputEvent };
        }
    }
}
