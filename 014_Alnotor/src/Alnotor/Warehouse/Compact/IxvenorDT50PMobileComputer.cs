/*
 * Ixvenor mobile computer variant that supports RFID through the IxvenorDT50Rfid reader type, for
 * both the support check and reader creation. GetActualEvents returns an event unchanged when its
 * keycode is in RfidKeycodeList and sends every other key to the base implementation.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Compact.Hardware;
using Alnotor.Compact.Hardware.RFIDTools;
using Alnotor.Compact.Hardware.Ixvenor;
using MelleVia;

namespace Alnotor.Warehouse.Compact
{
    public class IxvenorDT50PMobileComputer : IxvenorMobileComputer
    {
        /// <summary>
        /// Public and mutable, so adding a keycode here makes GetActualEvents pass that key through
        /// unchanged.
        /// </summary>
        public static HashSet<Keycode> RfidKeycodeList = new HashSet<Keycode>
        {
            (Keycode)523
        };

        public override bool IsRfidSupported
        {
            get { return RfidReaderExtended.IsRfidSupported<IxvenorDT50Rfid>(); }
        }

        protected override RfidReader CreateRfidReaderObject()
        {
            return RfidReaderExtended.GetRfidReaderObject<IxvenorDT50Rfid>();
        }

        protected override IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
        {
            if (!RfidKeycodeList.Contains(inputEvent.KeyCode))
                return base.GetActualEvents(inputEvent);

            return new[] { inputEvent };
        }
    }
}
