/*
 * Scanner variant used for PM352. On the app's first run only, it sets two local symbology
 * properties after the base constructor has initialized the manager, then clears the first-run
 * flag so later constructions skip this setup.
 */
using Alnotor.Warehouse.Compact.Preferences;
using System;

using Device.Common;
using Android.Content;

namespace ZalvaVik.PointMobile.Scanners
{
    public class PointMobileScanner_PM352 : PointMobileScanner
    {
        private Context _context;

        private const string FIRSTRUN_TITLE = "Initial setup";

        public PointMobileScanner_PM352(Context context) 
            : base(context)
        {
            this._context = context;
            if(PreferenceUtils.Instance.IsFirstRun)
            {
                ConfigurateBarcode();
                PreferenceUtils.Instance.IsFirstRun = false;
            }
        }

        /// <summary>
        /// Ids 56 and 21 are UpcA and DataMatrix in the base tables. Exceptions are logged here, so
        /// the caller still clears the first-run flag.
        /// </summary>
        private void ConfigurateBarcode()
        {
            try
            {
                this.Manager.ADecodeSymSetLocalPropEnable(56, 5, 1);
                this.Manager.ADecodeSymSetLocalPropEnable(21, 2, 1);
            }
            catch ( Exception ex)
            {
                Alnotor.Log.Write(ex);
            }
        }
    }
}
