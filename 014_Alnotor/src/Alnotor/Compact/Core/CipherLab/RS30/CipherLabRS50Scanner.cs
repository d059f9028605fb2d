/*
 * RS30 scanner variant that disables the default sound and keeps its on/off state across pause and
 * resume. OnPause records IsTurnedOn, calls SetActiveInternal(true) and unregisters listeners.
 * OnResume registers them again, waits 50 ms and reapplies the recorded state.
 */
using System.Threading;
using Alnotor.Barcoding;

namespace Alnotor.Compact.Core.CipherLab.RS30
{
    public class CipherLabRS50Scanner : CipherLabRS30Scanner
    {
        public CipherLabRS50Scanner(Android.Content.Context context) : base(context)
        {
            DisableDefaultSound = true;
        }

        private bool SavedStateOn;

        public override void OnPause()
        {
            SaveState();
            UnregisterListeners();
            Thread.Sleep(50);
        }

        private void SaveState()
        {
            SavedStateOn = IsTurnedOn;
            SetActiveInternal(true);
        }

        public override void OnResume()
        {
            RegisterListeners();
            Thread.Sleep(50);
            ResumeState();
        }

        private void ResumeState()
        {
            if (SavedStateOn)
                SetActiveInternal(true);
            else
                SetActiveInternal(false);
        }
    }
}
