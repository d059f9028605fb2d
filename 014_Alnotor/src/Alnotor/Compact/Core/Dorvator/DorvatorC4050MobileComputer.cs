/*
 * Extends the Dorvator base with a keyboard profile that reports arrows, a full keyboard and a
 * numeric keypad. Each time the base asks for an RFID reader object, it builds a new
 * DorvatorRfidReader. Disposal releases the locally held scanner, if one is set, and then hands
 * off to the base class.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;
using MelleVia;

namespace Alnotor.Compact.Core.Dorvator
{
    /// <summary>
    /// Keyboard model with arrow and numeric keys. The scanner and the remaining members come from
    /// DorvatorMobileComputer.
    /// </summary>
    public class DorvatorC4050MobileComputer : DorvatorMobileComputer
    {
        public DorvatorC4050MobileComputer(Context context)
            : base(context)
        {
        }
        private BarcodeScanner scanner;

        public override void Dispose()
        {
            if (scanner != null)
            {
                scanner.Dispose();
                // Clearing the field makes a repeated Dispose skip the scanner and go straight to
                // the base.
                scanner = null;
            }
            base.Dispose();
        }

        public override bool HasArrows
        {
            get
            {
                return true;
            }
        }

        public override bool HasKeyboard
        {
            get
            {
                return true;
            }
        }

        public override bool HasNumericKeyboard
        {
            get
            {
                return true;
            }
        }

        protected override RfidReader CreateRfidReaderObject()
        {
            return new DorvatorRfidReader();
        }
    }
}
