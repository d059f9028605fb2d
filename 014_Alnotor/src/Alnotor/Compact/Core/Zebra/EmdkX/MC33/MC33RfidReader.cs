/*
 * Reuses the RFD2000 reader driver, except that two extra raw key codes count as trigger keys on
 * top of those the base accepts.
 */
using Android.Views;
using MelleVia;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Zebra.EmdkX.MC33
{
	public class MC33RfidReader : RFD2000RfidReader
	{
		public MC33RfidReader(global::Android.Content.Context context) : base(context)
		{
		}

		protected override bool IsTriggerKey(Keycode kc)
		{
			return base.IsTriggerKey(kc)
				|| kc == (Keycode)10016   //gun left trigger
				|| kc == (Keycode)10017;  //gun right trigger
		}
	}
}
