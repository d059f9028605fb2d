using Android.Content;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.GlobalPos
{
	/// <summary>
	/// The GlobalPos terminals' computer (in no part: written from its caller, GlobalPosC5000MobileComputer), an Android
	/// computer created with the app's context.
	/// </summary>
	public class DefaultGlobalPosMobileComputer : AndroidMobileComputer
	{
		public DefaultGlobalPosMobileComputer(Context context) : base()
		{
		}
	}
}
