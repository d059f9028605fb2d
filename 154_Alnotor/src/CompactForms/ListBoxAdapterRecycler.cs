/*
 * Reacts to adapter range-change notices by calling Invalidate on each non-null ListItem at the
 * reported positions of the adapter's Items, and declares an interface through which views carry a
 * ListItem.
 */
using Android.Runtime;
using Android.App;
using Android.Views;
using Android.Widget;
using Java.Lang;

using Android.Support.V7;
using Android.Support.V7.Widget;

using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Alnotor.CompactForms
{
	public class ListBoxAdapterRecyclerObserver : RecyclerView.AdapterDataObserver
	{
		private ListBoxAdapterRecycler adapter = null;
		public ListBoxAdapterRecyclerObserver(ListBoxAdapterRecycler adapter)
		{
			this.adapter = adapter;
		}

		public override void OnItemRangeChanged(int positionStart, int itemCount)
		{
			if (positionStart >= 0 && itemCount >= 0)
			{
				// A start of 2 and count of 3 visits indexes 2, 3 and 4, while a count of 0 visits
				// nothing.
				for (int i = positionStart; i < positionStart + itemCount; i++)
				{
					ListItem li = this.adapter.Items[i];
					if (li != null)
					{
						li.Invalidate();
					}
				}
			}
			
		}
	}

	public interface IListItemView
	{
		ListItem ListItem { get; set; }
	}

}
