/*
 * Scanner that decides, after the AIDC manager is created, whether to leave scanning on or switch
 * it off. Its on or off state is saved at pause and applied again at resume.
 */
using Android.Content;
using Alnotor.Log;
using Com.Honeywell.Aidc;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellCT60Scanner : HoneywellDataCollectionScanner
    {
        private bool savedStateOn;

        public HoneywellCT60Scanner(Context context) : base(context)
        {
        }

        public override void OnCreated(AidcManager p0)
        {
            // Captured before base.OnCreated runs, so the check below sees the flag as it stood
            // before the base setup.
            var wasDeferred = deferredTurnOn;
            base.OnCreated(p0);

            // если включения уже не было выставлено, то отложенные выключения гасить нельзя,
            // т.к. в них не содержится конкретных настроек для сканера.
            if (!wasDeferred)
            {
                // Sets isTurned to true before calling TurnOff, so TurnOff starts from the
                // turned-on state.
                isTurned = true;
                TurnOff();
            }
        }

        protected override void OnPause()
        {
            SaveState();
        }

        protected override void OnResume()
        {
            ResumeState();
        }

        private void SaveState()
        {
            savedStateOn = IsTurnedOn;
            TurnOff();
        }

        private void ResumeState()
        {
            // Unlike the CT40 scanner, a saved off state is applied explicitly with TurnOff on
            // resume.
            if (savedStateOn)
                TurnOn();
            else
                TurnOff();
        }
    }
}
