/*
 * Extends the EMDK scanner and reports a single hard trigger key code, 102.
 */
using Android.Content;
using Alnotor.Compact.Hardware.EmdkX;

namespace Alnotor.Compact.Core.Zebra
{
    public class TC55Scanner : EmdkXScannerBase
    {
        public TC55Scanner(Context context) : base(context, false)
        {
        }

        protected override int[] GetHardButtonKeyCode()
        {
            return new[] { 102 };
        }
    }
}
