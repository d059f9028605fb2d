/*
 * Sets up a Meferi MC45 as a landscape price checker. After the base setup it writes one integer
 * parameter through a short-lived ScanManager and only logs a failure, so construction still
 * succeeds.
 */
using Android.Content;
using Android.Content.PM;
using Com.Meferi.Sdk;
using System;

namespace Alnotor.Compact.Hardware.Meferi.MC45
{
    public class MeferiMC45MobileComputer : DefaultMeferiMobileComputer
    {
        public MeferiMC45MobileComputer(Context context) : base(context)
        {
            try
            {
                // The using block disposes the manager right after the single write.
                using (var manager = new ScanManager())
                {
                    manager.SetParameterInt(47, 3);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }

        public override bool IsPriceChecker => true;
        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;
    }
}
