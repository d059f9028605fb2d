/*
 * Reports two hard trigger key codes: the base class's Android81_CODE constant and 10037.
 */
using Android.Content;
using Alnotor.Compact.Hardware.EmdkX;

namespace Alnotor.Compact.Core.Zebra
{
	public class TC52Scanner : EmdkXScannerBase
	{
		public TC52Scanner(Context context) : base(context, false)
		{
		}

		protected override int[] GetHardButtonKeyCode()
		{
			return new[] { Android81_CODE, 10037 };
		}
	}
}
