/*
 * Internal EMDK scanner for the TC75, reporting 103 as its only hard trigger key code.
 */
using Android.Content;
using Alnotor.Compact.Hardware.EmdkX;

namespace Alnotor.Compact.Core.Zebra
{
    class TC75Scanner : EmdkXScannerBase
    {
        public TC75Scanner(Context context) : base(context, false)
        {
        }

        protected override int[] GetHardButtonKeyCode()
        {
            return new[] { 103 };
        }
    }
}
