/*
 * A multi-line list item that draws a border and builds each row as a vertically centered linear
 * layout filling the parent's width. When a row view is reused, the item's Image bitmap is put
 * into the row's first child if that child is an ImageView. Otherwise the view is returned
 * unchanged.
 */
using Alnotor.CompactForms;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Ability to display an image on a multi-line list item 
    /// </summary>
    public class MultiLineListItemEx : MultiLineListItem
    {
        public MultiLineListItemEx()
        {
            DrawBorder = true;
        }

        protected override ListBox.ItemRow CreateCommonRowView(View viewParent)
        {
            // With no host list box, the row falls back to the ListBox default minimum height.
            ListBox.ItemRow rowView = new ListBox.ItemRow(HostListBox != null ? HostListBox.MinItemHeight : CompactForms.ListBox.DefaultMinItemHeight, viewParent.Context, this)
            {
                LayoutParameters = new AbsListView.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent)
            };
            rowView.SetGravity(GravityFlags.CenterVertical);
            rowView.WeightSum = 1.0f;
            return rowView;
        }

        protected override LinearLayout ConvertViewInternal(ViewGroup viewParent, View viewConvert, bool fGrayed, bool fSelected)
        {
            LinearLayout item = (LinearLayout) viewConvert;
            if (Image != null && item.ChildCount > 0)
            {
                ImageView imageView = item.GetChildAt(0) as ImageView;
                if (imageView != null)
                {
                    imageView.SetImageBitmap(Image);
                }
            }
            return item;
        }
    }
}
