/*
 * Scanner class for the keyboard device: once the AIDC manager is created and the base setup has
 * run, scanning is switched off with customProperties set to true.
 */
using Android.Content;
using Alnotor.Log;
using Com.Honeywell.Aidc;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellCK65Scanner : HoneywellDataCollectionScanner
    {
        public HoneywellCK65Scanner(Context context) : base(context)
        {
        }

        public override void OnCreated(AidcManager p0)
        {
            base.OnCreated(p0);
            TurnOffInternal(customProperties: true);
        }
    }
}
