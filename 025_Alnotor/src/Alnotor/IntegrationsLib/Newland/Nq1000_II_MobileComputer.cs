/*
 * Extends the NQ350 lock behaviour: after the base class has hidden or shown the bars, a system
 * broadcast disables the physical buttons on lock and re-enables them on unlock.
 */
using Android.Content;

namespace Alnotor.IntegrationsLib.Newland
{
    public class Nq1000_II_MobileComputer : Nq350MobileComputer
    {
        Context _context;

        public Nq1000_II_MobileComputer(Context context) : base(context)
        {
            _context = context;
        }


        public override void EnterLockMode()
        {
            base.EnterLockMode();

            SetPhysicalButtonsState(false);
        }

        public override void ExitLockMode()
        {
            base.ExitLockMode();

            SetPhysicalButtonsState(true);
        }

        private void SetPhysicalButtonsState(bool state)
        {
            Intent intent = new Intent();

            // true sends 1 and false sends 2; 0 is never sent.
            int k = state ? 1 : 2;
            intent.PutExtra("isShow", k);
            intent.SetAction("physical.button.manager");
            _context.SendBroadcast(intent);
        }
    }
}
