/*
 * Replaces the NQ300 lock mode with two system broadcasts that show or hide the navigation and
 * status bars, guarded by this class's own locked flag, and reports an NQ300 model code as nq350.
 * Dispose shows both bars again before the base cleanup, and clears this class's context only
 * after the broadcasts have used it.
 */
using System;
using Android.Content;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.Newland
{
    public class Nq350MobileComputer : Nq300MobileComputer
    {
        Context context;

        public Nq350MobileComputer(Context context) : base(context)
        {
            this.context = context;
        }

        bool locked = false;

        public override void EnterLockMode()
        {
            if (!locked)
            {
                OpenHideNavigationBar(false);
                OpenHideStatusBar(false);
                locked = true;
            }
        }

        protected override string GetModelAndCode()
        {
            // Example: Build.Model "NQ300" gives "nq350-" followed by the device code; any other
            // model is only lowercased.
            var model = Android.OS.Build.Model.ToLowerInvariant();
            if (model == "nq300") model = "nq350"; // hack
            return model + "-" + GetDeviceCode();
        }

        public override void ExitLockMode()
        {
            if (locked)
            {
                OpenHideNavigationBar(true);
                OpenHideStatusBar(true);
                locked = false;
            }
        }

        private void OpenHideNavigationBar(bool toggle)
        {
            Intent intent = new Intent();

            int k = toggle ? 1 : 0;
            intent.PutExtra("isOpen", k);
            intent.SetAction("com.android.navibar");
            context.SendBroadcast(intent);
        }

        private void OpenHideStatusBar(bool toggle)
        {
            Intent intent = new Intent();

            // The status-bar extra is inverted compared with the navigation one: toggle true sends
            // isHide 0, while toggle true sends isOpen 1 above.
            int k = toggle ? 0 : 1;
            intent.PutExtra("isHide", k);
            intent.SetAction("com.hide.statusbar");
            context.SendBroadcast(intent);
        }

        public override void Dispose()
        {
            OpenHideStatusBar(true);
            OpenHideNavigationBar(true);

            base.Dispose();
            context = null;
        }

    }
}
