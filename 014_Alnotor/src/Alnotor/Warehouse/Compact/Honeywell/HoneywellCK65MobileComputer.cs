/*
 * Describes a Honeywell device with a hardware keyboard. The base is told a keyboard exists,
 * scanning goes through the CK65 scanner class, and each key event is passed through
 * ReplaceEscWithBack and yielded as a single event.
 */
using Android.Content;
using Android.Content.PM;
using System.Collections.Generic;
using Android.Views;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellCK65MobileComputer : HoneywellDataCollectionMobileComputer, IHasKeyboardProcessingStrategy
    {
        public override BarcodeScanner Scanner { get; }

        public HoneywellCK65MobileComputer(Context context) : base(context, true)
        {
            Scanner = new HoneywellCK65Scanner(context);
        }

        IEnumerable<KeyEvent> IHasKeyboardProcessingStrategy.GetActualEvents(KeyEvent inputEvent)
        {
            yield return inputEvent.ReplaceEscWithBack();
        }
    }
}
