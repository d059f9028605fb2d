/*
 * A non-focusable, wrap-content text view in a fixed colour whose text comes from a TextBlock. It
 * also holds slots for the popup window that hosts it and for the x and y offsets last used to
 * place that popup.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Alnotor.CompactForms
{
	public class BaloonTextView : TextView
	{
		public BaloonTextView(Context context, TextBlock tb, Color clrFore)
			: this(context, clrFore)
		{
			// The text is the localized string that LR.Get looks up for the block's ToString
			// result.
			this.Text = LR.Get(tb.ToString());
		}

		BaloonTextView(Context context, Color clrFore)
			: base(context)
		{
			this.SetTextColor(clrFore);
			this.Focusable = false;
			this.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(Android.Views.ViewGroup.LayoutParams.WrapContent, Android.Views.ViewGroup.LayoutParams.WrapContent);
		}

		PopupWindow _hostPopup;
		public PopupWindow HostPopup
		{
			get { return _hostPopup; }
			set { _hostPopup = value; }
		}

		int _lastHostPopupXoff;
		public int LastHostPopupXoff
		{
			get { return _lastHostPopupXoff; }
			set { _lastHostPopupXoff = value; }
		}

		int _lastHostPopupYoff;
		public int LastHostPopupYoff
		{
			get { return _lastHostPopupYoff; }
			set { _lastHostPopupYoff = value; }
		}
	}
}
