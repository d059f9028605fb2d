/*
 * Scanner for the MC93, matching the MC33 one except for its profile files. It lists four hardware
 * key codes, applies an embedded key-mapping profile after init and a reset profile before deinit,
 * and swallows any error from either profile.
 */
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Zebra.EmdkX.MC93
{
	public class MC93Scanner : EmdkXScannerBase
	{
		public MC93Scanner(global::Android.Content.Context context)
			: base(context, false)
		{
		}

		protected override int[] GetHardButtonKeyCode()
		{
			return new int[] {
				(int)global::Android.Views.Keycode.ButtonR1,
				NORMAL_TRIGGER_CODE,
				GUN_TRIGGER_CODE,
				Android81_CODE,
			};
		}

		protected override void OnAfterInit()
		{
			SetTriggerKeys();
		}

		protected override void OnBeforeDeinit()
		{
			ResetTriggerKeys();
		}

		private void SetTriggerKeys()
		{
			try
			{
				this.ProcessEmbeddedProfileXML("KeyMapping", "MC93.KeyManagerMC93TriggersSet.xml");
			}
			catch { }
		}

		private void ResetTriggerKeys()
		{
			try
			{
				this.ProcessEmbeddedProfileXML("KeyMappingReset", "MC93.KeyManagerMC93TriggersReset.xml");
			}
			catch { }
		}
	}
}
