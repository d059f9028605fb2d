/*
 * Variant of the 66 model that reports no arrow keys, no keyboard and no numeric keyboard.
 */
using Android.Content;

namespace Alnotor.IntegrationsLib.Newland
{
	public class NLSMT_90_MobileComputer : NLSMT_66_MobileComputer
	{
		public NLSMT_90_MobileComputer(Context context) : base(context)
		{
			Log.Write(" NLSMT_90_MobileComputer Ctor", Log.LogType.Info);
		}

		public override bool HasArrows => false;
		public override bool HasKeyboard => false;
		public override bool HasNumericKeyboard => false;
	}
}
