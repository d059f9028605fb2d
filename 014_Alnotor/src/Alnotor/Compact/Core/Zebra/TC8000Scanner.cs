/*
 * Extends the EMDK scanner with one hard trigger key code, 103, the same value the TC56 and TC75
 * scanners report.
 */
using Android.Content;
using Alnotor.Compact.Hardware.EmdkX;

namespace Alnotor.Compact.Core.Zebra
{
    public class TC8000Scanner : EmdkXScannerBase
    {
        public TC8000Scanner(Context context) : base(context, false)
        {
        }

        protected override int[] GetHardButtonKeyCode()
        {
            return new[] { 103 };
        }
    }
}
