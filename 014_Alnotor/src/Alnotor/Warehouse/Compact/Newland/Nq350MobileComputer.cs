/*
 * Variant that hides and shows the navigation and status bars through two broadcasts instead of
 * the immersive setting and window flags. It keeps its own context and locked fields, separate
 * from the base's, and reports the NQ300 model as NQ350.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Honeywell;
using static Android.Provider.Settings;

namespace Alnotor.Warehouse.Compact.Newland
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

        /// <summary>
        /// The model is lower-cased and the device code appended. For example, "NQ300" becomes
        /// "nq350-" plus the code, while "NQ300-II" stays "nq300-ii-" plus the code.
        /// </summary>
        protected override string GetModelAndCode()
        {
            var model = Android.OS.Build.Model.ToLowerInvariant();
            if (model == "nq300") // Игнорируем NQ300-II или NQ300 Pro
            {
                model = "nq350";
            }
            return model + "-" + GetDeviceCode();
        }

        /// <summary>
        /// Shows the bars again only if EnterLockMode hid them.
        /// </summary>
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
            Intent observIntent = new Intent();
            // isOpen is 1 to show the navigation bar and 0 to hide it.
            observIntent.PutExtra("isOpen", toggle ? 1 : 0);
            observIntent.SetAction("com.android.navibar");
            context.SendBroadcast(observIntent);
        }
        private void OpenHideStatusBar(bool toggle)
        {
            Intent notifyIntent = new Intent();
            // isHide is the inverse of toggle: passing true sends 0, which shows the status bar.
            notifyIntent.PutExtra("isHide", toggle ? 0 : 1);
            notifyIntent.SetAction("com.hide.statusbar");
            context.SendBroadcast(notifyIntent);

        }

        /// <summary>
        /// Shows both bars whether or not the device is locked. This runs before base.Dispose, and
        /// this class's own context is cleared only afterwards.
        /// </summary>
        public override void Dispose()
        {
            OpenHideStatusBar(true);
            OpenHideNavigationBar(true);
            base.Dispose();
            this.context = null;
        }
    }
}
