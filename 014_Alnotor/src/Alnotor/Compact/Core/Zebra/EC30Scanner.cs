/*
 * EMDK-based EC30 scanner that passes false to its base and reports Android81_CODE as its single
 * hard-button key code.
 */
namespace Alnotor.Compact.Core.Zebra
{
    public class EC30Scanner : EmdkXScannerBase
    {
        public EC30Scanner(Android.Content.Context context) : base(context, false)
        {
        }

        protected override int[] GetHardButtonKeyCode()
        {
            return new[] { Android81_CODE };
        }
    }
}
