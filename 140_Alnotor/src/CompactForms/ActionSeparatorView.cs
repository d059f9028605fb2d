/*
 * Shows a fixed divider image: the constructor decodes an embedded PNG resource from this assembly
 * into a bitmap and sets it as the view's image.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Display a separator in action bar.
	/// </summary>
	public class ActionSeparatorView : ImageView
	{
		
		public ActionSeparatorView (Context context)
			:base(context)
		{
			SetImageBitmap(BitmapFactory.DecodeStream(
				typeof(ActionSeparatorView).Assembly
				.GetManifestResourceStream("Alnotor.Warehouse.Compact.Images.divider.png")));
		}
	}
}
