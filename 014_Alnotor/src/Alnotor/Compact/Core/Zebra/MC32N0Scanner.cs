/*
 * An EMDK scanner for one model that passes false to its base constructor and reports two fixed
 * hard-button key codes.
 */
using Android.Content;
using Android.Content.PM;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Zebra
{
    public class MC32N0Scanner : EmdkXScannerBase
    {
        public MC32N0Scanner(Context context) : base(context, false)
        {

        }

        protected override int[] GetHardButtonKeyCode()
        {
            return new int[] { 103, 102 };
        }
    }
}
