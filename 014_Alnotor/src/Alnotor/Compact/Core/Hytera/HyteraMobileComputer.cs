/*
 * Treats a Hytera device as having a hardware trigger key, and treats key codes 301 and 305 as
 * that trigger.
 */
using Android.Runtime;
using Android.Util;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Hytera
{
	public class HyteraMobileComputer: AndroidMobileComputer
	{
		public override bool IsSupportHardwareTriggerKey => true;
		public override bool IsTriggerKey(int keycode)
		{
			return keycode == 301 || keycode == 305;
		}
	}
}
