using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Text;
using Android.Widget;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Size of icon in action bars are 24 dp. This class is a special kind of BitmapDrawable
	/// that used to discover padding of bitmap. 
	/// </summary>
	public class IconBitmapDrawable : BitmapDrawable
	{
		public IconBitmapDrawable(Bitmap bmp)
			: base(bmp)
		{

		}

		/// <summary>
		/// Reports the bitmap's own pixel size, so layout sizes the icon from the bitmap itself.
		/// </summary>
		public override int MinimumHeight
		{
			get
			{
				return Bitmap.Height;
			}
		}

		public override int MinimumWidth
		{
			get
			{
				return Bitmap.Width;
			}
		}

		/// <summary>
		/// Intrinsic size mirrors the minimum size, so both always report the same bitmap
		/// dimensions.
		/// </summary>
		public override int IntrinsicHeight
		{
			get
			{
				return MinimumHeight;
			}
		}

		public override int IntrinsicWidth
		{
			get
			{
				return MinimumWidth;
			}
		}
	}
}
