/*
 * Uses the EMDK scanner base as is, without overriding the hard key codes.
 */
using Android.Content;
using Alnotor.Compact.Hardware.EmdkX;

namespace Alnotor.Compact.Core.Zebra
{
	public class TC21Scanner : EmdkXScannerBase
	{
		public TC21Scanner(Context context) : base(context, false)
		{
		}
	}
}
