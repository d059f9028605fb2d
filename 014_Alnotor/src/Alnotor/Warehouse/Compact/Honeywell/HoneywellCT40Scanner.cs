/*
 * Scanner that starts switched off once the AIDC manager is created. Across a pause and a resume
 * it restores only an on state.
 */
using Android.Content;
using Alnotor.Log;
using Com.Honeywell.Aidc;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellCT40Scanner : HoneywellDataCollectionScanner
    {
        private bool savedStateTurnedOn;

        public HoneywellCT40Scanner(Context context) : base(context)
        {
        }

        public override void OnCreated(AidcManager p0)
        {
            base.OnCreated(p0);
            TurnOffInternal(customProperties: true);
        }

        protected override void OnPause()
        {
            // Remembers whether scanning was on before turning it off, so OnResume can turn it
            // back on. If scanning was off at pause, resume leaves it off.
            savedStateTurnedOn = IsTurnedOn;
            TurnOff();
        }

        protected override void OnResume()
        {
            if (savedStateTurnedOn)
            {
                TurnOn();
            }
        }
    }
}
