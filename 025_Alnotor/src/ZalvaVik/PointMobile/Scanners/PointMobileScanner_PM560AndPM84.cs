/*
 * Two scanner subclasses apply fixed symbology property settings through Manager once base
 * construction is done. The first applies them on every construction; the second only on the first
 * run, then clears the flag. Errors are logged and swallowed.
 */
using Android.Content;
using Alnotor;
using Alnotor.Warehouse.Compact.Preferences;
using System;

namespace ZalvaVik.PointMobile.Scanners
{
    /// <summary>
    /// The brick is to PM560 adjust tails
    /// PointMobile API has no clear sollution
    /// </summary>
    public class PointMobileScanner_PM560 : PointMobileScanner
    {
        public PointMobileScanner_PM560(Context context) : base(context)
        {
            EnableBarcodeTails();
        }

        /// <summary>
        /// Each call sets one local property enable value; a failure skips the remaining calls.
        /// </summary>
        private void EnableBarcodeTails()
        {
            try
            {
                Manager.ADecodeSymSetLocalPropEnable(56, 5, 1);
                Manager.ADecodeSymSetLocalPropEnable(56, 7, 1);
                Manager.ADecodeSymSetLocalPropEnable(56, 8, 1);
            }
            catch (Exception excp)
            {
                Log.Write(excp);
            }
        }
    }

    /// <summary>
    /// The brick to PM84 initialize scanner adjustments
    /// </summary>
    public class PointMobileScanner_PM84 : PointMobileScanner
    {
        private Context _context;

        private const string FIRSTRUN_TITLE = "Initial setup";

        public PointMobileScanner_PM84(Context context) : base(context) 
        {
            _context = context;
            {
                // The flag is cleared even when ConfigurateBarcode logged an error, because it
                // catches its own exceptions, so failed settings are not retried on a later run.
                if(PreferenceUtils.Instance.IsFirstRun)
                {
                    ConfigurateBarcode();
                    PreferenceUtils.Instance.IsFirstRun = false;
                }
            }
        }

        /// <summary>
        /// The same per-call pattern as the first class, over two property groups; an exception
        /// stops at the failing call.
        /// </summary>
        private void ConfigurateBarcode()
        {
            try
            {
                Manager.ADecodeSymSetLocalPropEnable(25, 2, 0);
                Manager.ADecodeSymSetLocalPropEnable(25, 3, 1);
                Manager.ADecodeSymSetLocalPropEnable(25, 4, 1);
                Manager.ADecodeSymSetLocalPropEnable(56, 2, 0);
                Manager.ADecodeSymSetLocalPropEnable(56, 3, 1);
                Manager.ADecodeSymSetLocalPropEnable(56, 4, 1);
            }
            catch (Exception excp)
            {
                Log.Write(excp);
            }
        }
    }
}
