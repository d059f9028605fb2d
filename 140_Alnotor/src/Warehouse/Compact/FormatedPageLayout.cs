/*
 * Adds no behaviour to LinearLayout; its only constructor passes the context to the base.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Alnotor.Warehouse.Compact
{
	class FormatedPageLayout : LinearLayout
	{
		public FormatedPageLayout(Android.Content.Context ctx)
			:base(ctx)
		{
		}
	}
}
