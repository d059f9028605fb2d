/*
 * Adds side-button control to the inherited lock mode. The base lock or unlock runs first, then a
 * physical.button.manager broadcast hides or shows the side buttons.
 */
using Android.Content;

namespace Alnotor.Warehouse.Compact.Newland
{
    public class Nq1000_II_MobileComputer : Nq350MobileComputer
    {
        private Context _context;
        public Nq1000_II_MobileComputer(Context context) : base(context)
        {
            _context = context;
        }

        public override void EnterLockMode()
        {
            base.EnterLockMode();
            //блокируем боковые кнопки
            SetPhysicalButtonsState(false);
        }

        public override void ExitLockMode()
        {
            base.ExitLockMode();
            //разблокируем боковые кнопки
            SetPhysicalButtonsState(true);
        }

        private void SetPhysicalButtonsState(bool state)
        {
            var intent = new Intent();
            // Unlike a plain 1 or 0 flag, isShow carries 1 to enable the buttons and 2 to disable
            // them.
            int intent_extra_isshow = state ? 1 : 2;
            intent.PutExtra("isShow", intent_extra_isshow);
            intent.SetAction("physical.button.manager");
            _context.SendBroadcast(intent);
        }
    }
}
