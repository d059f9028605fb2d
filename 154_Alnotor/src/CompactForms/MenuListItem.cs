/*
 * Builds a menu entry view from the multi-line list item view, then indents it and makes its
 * background transparent.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Text;
using Android.Runtime;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Alnotor.CompactForms
{
	public class MenuListItem : MultiLineListItem
	{
		public MenuListItem(TextBlock tb, Object tag)
			: base(tb, tag)
		{
			
		}

		public override View GetItemView(ViewGroup viewParent, bool fGrayed, bool fSelected)
		{
			View vw = base.GetItemView(viewParent, fGrayed, fSelected);
			// Converts 3 dip to pixels for the form's display density, so the left padding is 9
			// dip; at density 2 px3 is 6 and the padding 18 px.
			int px3 = (int)TypedValue.ApplyDimension (ComplexUnitType.Dip, 3, FormStack.OwnerForm.Resources.DisplayMetrics);
			vw.SetPadding(3 * px3, 0, 0, 0);
			vw.SetBackgroundColor(Color.Transparent);
			return vw;
		}
	}
}
