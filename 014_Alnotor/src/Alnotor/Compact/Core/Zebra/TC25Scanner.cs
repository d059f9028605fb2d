/*
 * Supplies four hard trigger key codes. The array is built once into a static field, so every call
 * on every TC25Scanner instance gets the same array object.
 */
using Android.Content;
using Alnotor.Compact.Hardware.EmdkX;
using Symbol.XamarinEMDK;

namespace Alnotor.Compact.Core.Zebra
{
	public class TC25Scanner : EmdkXScannerBase
    {
        private static int[] _hardKeys = null;

		public TC25Scanner(Context context) : base(context, false)
		{
		}

		protected override int[] GetHardButtonKeyCode()
		{
            if (_hardKeys == null)
            {
                _hardKeys = new int[] { 285, 286, 102, 103 };
            }

            return _hardKeys;
		}
	}
}
