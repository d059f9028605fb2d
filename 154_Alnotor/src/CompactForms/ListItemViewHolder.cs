/*
 * A plain FrameLayout serves as the row container, and a view holder registers itself for clicks,
 * touches, long clicks and keys on that row. Each event finds the owning ListBox by walking up
 * from the row. The ListBox is either the RecyclerView's parent or, with a SwipeRefreshLayout in
 * between, its grandparent. The event is then handed to that ListBox together with the holder's
 * adapter position.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;

namespace Alnotor.CompactForms
{
    internal class ListItemViewContainer : Android.Widget.FrameLayout
	{
		public ListItemViewContainer(Context context) : base(context)
		{
		}
	}

	internal class ListItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, View.IOnTouchListener, View.IOnLongClickListener, View.IOnKeyListener
	{
		public ListItemViewHolder(View itemView)
			: base(itemView)
		{
			itemView.SetOnClickListener(this);
			itemView.SetOnTouchListener(this);
			itemView.SetOnLongClickListener(this);
			itemView.SetOnKeyListener(this);
		}

		public void OnClick(View v)
		{
			try
			{
				var lb = GetParentListBox(v);
				// Errors from the click handler are logged instead of being passed up to the view
				// system.
				lb?.PerformItemClick(v, AdapterPosition);
			}
			catch(Exception e)
			{
				Log.Write(e, Log.LogType.Error);
			}
		}
		public bool OnLongClick(View v)
		{
			var lb = GetParentListBox(v);
			if (lb != null)
			{
				// After a long click the whole row is invalidated recursively, so any change of
				// state made by the handler is redrawn.
				bool result = lb.PerformOnLongItemClick(AdapterPosition);

				System.Windows.Forms.Control.InvalidateRecursive(v);

				return result;
			}
			return false;
		}
		public bool OnTouch(View v, MotionEvent e)
		{
			var lb = GetParentListBox(v);
			return lb != null && lb.PerformOnTouchItem(v, AdapterPosition, e);
		}

		/// <summary>
		/// Returns null when the row is not inside a RecyclerView or no ListBox is found at either
		/// level.
		/// </summary>
		private static ListBox GetParentListBox(View view)
		{
			var rv = view?.Parent as RecyclerView;
			if (rv != null && rv.Parent is Android.Views.View p && p is SwipeRefreshLayout)
			{
				if(rv.Parent.Parent is ListBox lv)
					return lv;
			}
			return rv?.Parent as ListBox;
		}

		public bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			var lb = GetParentListBox(v);
			// Keys are passed to the ListBox as if they came from its MainView.
			return lb != null && lb.OnKey(lb.MainView, keyCode, e);
		}
	}
}
