/*
 * Describes a reverse-landscape price-checker device with a hardware scanner, a NullScanner and a
 * Bluetooth interface, each created lazily. Its key-event processor is optional: GetActualEvents
 * applies it when one was given and otherwise passes each event through alone. The reported model
 * name is rewritten to P8.
 */
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using System;
using System.Collections.Generic;

namespace Alnotor.Compact.Hardware.Mertech
{
    internal class P8MobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetooth;

        private Context _context;

        /// <summary>
        /// Null for the plain MODEL_ROCKCHIP_RK3288 device, which the factory builds without a
        /// processor; the RK3568_R model gets the group-separator processor.
        /// </summary>
        private readonly Func<KeyEvent, IEnumerable<KeyEvent>> _keyboardProcessor;

        public P8MobileComputer(
            Context context,
            Func<KeyEvent, IEnumerable<KeyEvent>> keyboardProcessor = null)
        {
            _context = context;

            _keyboardProcessor = keyboardProcessor;
        }

        public override bool IsHardwareScanner => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.ReverseLandscape;

        public override bool IsPriceChecker => true;

        protected override string GetModelAndCode()
        {
            string hardwareModel = Android.OS.Build.Model;

            // For example, if Build.Model is "ABC" and the base result is "abc-42", the
            // ignore-case match gives "P8-42".
            return base.GetModelAndCode().Replace(hardwareModel, "P8", StringComparison.OrdinalIgnoreCase);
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
            if (_keyboardProcessor != null)
                return _keyboardProcessor(inputEvent);

            return new List<KeyEvent> { inputEvent };
        }
    }
}
