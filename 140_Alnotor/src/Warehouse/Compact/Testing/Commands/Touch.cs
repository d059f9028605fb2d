/*
 * Command that taps the touchscreen at x and y taken from its first two children, each 0 when
 * absent, and returns true.
 */
using Android.Graphics;
using Android.Views;
using Java.Util;

namespace Alnotor.Warehouse.Compact.Testing.Commands
{
	public class Touch : BaseCommand
	{
	    public override object DoWork()
	    {
            var x = Childs.Length < 1 || Childs[0] == null ? 0f : (float)Childs[0].DoWork();
            var y = Childs.Length < 2 || Childs[1] == null ? 0f : (float)Childs[1].DoWork();
	        EventInjector.SendTap(InputSourceType.Touchscreen, x, y);
			return true;
		}
	}
}
