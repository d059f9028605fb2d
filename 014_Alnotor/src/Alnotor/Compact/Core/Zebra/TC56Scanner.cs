/*
 * Extends the EMDK scanner and reports 103 as its only hard trigger key code.
 */
using Android.Content;
using Alnotor.Compact.Hardware.EmdkX;

namespace Alnotor.Compact.Core.Zebra
{
	public class TC56Scanner : EmdkXScannerBase
	{
		public TC56Scanner(Context context) : base(context, false)
		{
		}

		protected override int[] GetHardButtonKeyCode()
		{
			return new[] { 103 };
		}
	}
}
