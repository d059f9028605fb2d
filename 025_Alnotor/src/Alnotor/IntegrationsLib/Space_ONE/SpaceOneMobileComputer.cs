/*
 * Describes a portrait-only handheld that has arrow keys but no full or numeric keyboard, and
 * reports a fixed manufacturer name. The scanner and Bluetooth objects are built on first access
 * and reused. Key events pass through GetActualEvents, which rebuilds each event from its action
 * and key code alone.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Space_ONE
{
    public class SpaceOneMobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        public const string MODEL_ONE = "one";
        public const string MANUFACTURER = "SPACE";

        BarcodeScanner scanner;
        private readonly Context _context;
        private BluetoothInterface _bluetooth;

        public SpaceOneMobileComputer(Context context)
        {
            _context = context;
        }

        public override BarcodeScanner Scanner
        {
            // Lazily created and cached, so the receiver registration done in the scanner's
            // constructor happens once per instance of this class.
            get { return this.scanner = this.scanner ?? new SpaceOneScanner(_context); }
        }

        public override bool HasArrows
        {
            get { return true; }
        }

        public override bool HasKeyboard
        {
            get { return false; }
        }

        public override bool HasNumericKeyboard
        {
            get { return false; }
        }

        public override ScreenOrientation? PreferredScreenOrientation
        {
            get { return ScreenOrientation.Portrait; }
        }

        protected override string GetManufacturer()
        {
            return MANUFACTURER;
        }

        /// <summary>
        /// Returns a one-element list holding a new event with only the action and key code copied,
        /// so the repeat count and meta state of the input event are not carried over.
        /// </summary>
        public IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
        {
            List<KeyEvent> keyEvents = new List<KeyEvent>();

            keyEvents.Add(new KeyEvent(inputEvent.Action, inputEvent.KeyCode));

            return keyEvents;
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
    }
}
