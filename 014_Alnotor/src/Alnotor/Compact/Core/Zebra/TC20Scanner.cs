/*
 * Extends the EMDK scanner with four hard trigger key codes, and calls Enable or Disable only
 * after the base turn-on or turn-off work has run.
 */
using Android.Content;
using Alnotor.Compact.Hardware.EmdkX;
using Symbol.XamarinEMDK;

namespace Alnotor.Compact.Core.Zebra
{
	public class TC20Scanner : EmdkXScannerBase
	{
		public TC20Scanner(Context context) : base(context, false)
		{
		}

		protected override int[] GetHardButtonKeyCode()
		{
			return new[] { 285, 286, 102, 103 };
		}

		protected override void TurnOffInternal()
		{
			base.TurnOffInternal();

			Disable();
		}

		protected override void TurnOnInternal()
		{
			base.TurnOnInternal();

			Enable();
		}
	}
}
