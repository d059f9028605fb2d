/*
 * A device profile for a portrait-only handheld without physical keyboards. The scanner is built
 * lazily from the context the constructor stores, and Bluetooth is created on first access.
 */
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using System;
using System.Collections.Generic;

namespace Alnotor.Compact.Hardware.Space_ONE
{
    public class SpaceOneMobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        public const string MODEL_ONE = "one";
        public const string MANUFACTURER = "SPACE";

        private BarcodeScanner scanner;
        private readonly Context _context;
        private BluetoothInterface _bluetooth;

        public SpaceOneMobileComputer(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Created on first access; the SpaceOneScanner constructor registers its broadcast
        /// receiver right away, so that happens here rather than when this computer is built.
        /// </summary>
        public override BarcodeScanner Scanner => scanner ?? (scanner = new SpaceOneScanner(_context));
        public override bool HasArrows => true;

        public override bool HasKeyboard => false;

        public override bool HasNumericKeyboard => false;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Portrait;

        protected override string GetManufacturer() => MANUFACTURER;

        /// <summary>
        /// Returns a single new KeyEvent built from only the action and key code, so other fields
        /// of the incoming event, such as meta state or repeat count, are not carried over.
        /// </summary>
        public IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
        {
            // не меняет события ни при каких обстоятельствах
            return new List<KeyEvent> { new KeyEvent(inputEvent.Action, inputEvent.KeyCode) };
        }

        public override BluetoothInterface Bluetooth => _bluetooth ?? (_bluetooth = new BluetoothInterface());
    }
}
