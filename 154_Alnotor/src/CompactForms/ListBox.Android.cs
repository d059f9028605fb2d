using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.SwipeRefreshLayout.Widget;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// The Android forms' list (the Android version of the shared ListBox, in no part: written from its Android callers,
	/// ListBoxAdapter(Recycler), ListItemViewHolder, MyRecyclerView and the forms that make one): MainView, a
	/// MyRecyclerView inside a SwipeRefreshLayout whose indicator shows while the items are fetched, shows Items through a
	/// ListBoxAdapterRecycler; a click on an item's row selects it and raises ItemClick, the arrow keys move the
	/// selection and Enter raises ItemClick for the selected item.
	/// </summary>
	public class ListBox : BaseView
	{
		/// <summary>
		/// The list's items: a ListItem is added as it is, any other object becomes an item showing its text, with the
		/// object as Tag (as the shared ListItemCollection's).
		/// </summary>
		public class ListItemCollection : ICollection, IEnumerable<ListItem>
		{
			private readonly List<ListItem> items = new List<ListItem>();

			public ListItemCollection(ListBox owner)
			{
				Owner = owner;
			}

			/// <summary>The combo box's items (ComboBox): no list view shows them, its drop-down's adapter reads them.</summary>
			public ListItemCollection(IListBox owner)
			{
			}

			public ListBox Owner { get; private set; }

			public int IndexOf(ListItem item)
			{
				return items.IndexOf(item);
			}

			/// <summary>The collection's own "not selected" row (none: the adapter makes the default one).</summary>
			public virtual ListItem EmptyListItem
			{
				get { return null; }
			}

			public virtual int Count
			{
				get { return items.Count; }
			}

			public virtual ListItem this[int index]
			{
				get { return items[index]; }
			}

			public virtual void Add(object value)
			{
				ListItem item = value as ListItem ?? new ListItem(Convert.ToString(value), value);
				item.SetHostListBox(Owner);
				item.InternalSetItemIndex(items.Count);
				items.Add(item);
				if (Owner != null) Owner.OnItemsChanged();
			}

			public IEnumerator<ListItem> GetEnumerator()
			{
				for (int i = 0; i < Count; i++)
					yield return this[i];
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			bool ICollection.IsSynchronized
			{
				get { return false; }
			}

			object ICollection.SyncRoot
			{
				get { return this; }
			}

			void ICollection.CopyTo(Array array, int index)
			{
				for (int i = 0; i < Count; i++)
					array.SetValue(this[i], index + i);
			}
		}

		private readonly ListItemCollection items;
		private readonly ListBoxAdapterRecycler adapter;
		private readonly SwipeRefreshLayout refreshLayout;
		private int selectedIndex = -1;

		public ListBox(Context context)
			: base(context)
		{
			items = new ListItemCollection(this);
			MainView = new MyRecyclerView(context);
			MainView.SetLayoutManager(new CustomGridLayoutManager(context, ColumnsCount));
			adapter = new ListBoxAdapterRecycler(items);
			MainView.SetAdapter(adapter);
			refreshLayout = new SwipeRefreshLayout(context);
			refreshLayout.AddView(MainView);
			AddView(refreshLayout);
		}

		/// <summary>Raised when an item is clicked (or Enter is pressed on the selected one).</summary>
		public event ListBoxItemHandler ItemClick;

		public ListItemCollection Items
		{
			get { return items; }
		}

		/// <summary>The recycler view that shows the items.</summary>
		public MyRecyclerView MainView { get; private set; }

		/// <summary>The items in a row (one: a plain list).</summary>
		public int ColumnsCount
		{
			get { return 1; }
		}

		/// <summary>Whether the items show their check mark.</summary>
		public bool Checkable { get; set; }

		/// <summary>Whether the selected item is marked where the device is worked with arrow keys.</summary>
		public bool MarkSelectedItems { get; set; }

		/// <summary>The least height of an item's row.</summary>
		public int MinItemHeight { get; set; }

		/// <summary>Whether the items are being fetched (the refresh indicator shows).</summary>
		public bool IsInFetch
		{
			get { return refreshLayout.Refreshing; }
		}

		/// <summary>Shows or hides the fetch indicator.</summary>
		public void SetRefrehingState(bool refreshing)
		{
			refreshLayout.Refreshing = refreshing;
		}

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				selectedIndex = value < -1 || value >= items.Count ? -1 : value;
				adapter.SelectedIndex = selectedIndex;
			}
		}

		public ListItem SelectedItem
		{
			get { return selectedIndex >= 0 ? items[selectedIndex] : null; }
		}

		internal void OnItemsChanged()
		{
			if (selectedIndex >= items.Count)
				selectedIndex = items.Count - 1;
			adapter.NotifyDataSetChanged();
		}

		/// <summary>A row was clicked: its item, if it can be selected, is selected and ItemClick raised.</summary>
		public void PerformItemClick(View view, int position)
		{
			if (position < 0 || position >= items.Count)
				return;
			ListItem item = items[position];
			if (!item.CanSelect)
				return;
			SelectedIndex = position;
			OnItemClick(item);
		}

		/// <summary>A row was long pressed: nothing is done with it here (false: not taken).</summary>
		public bool PerformOnLongItemClick(int position)
		{
			return false;
		}

		/// <summary>A row was touched: the touch is left to the row (its click comes by its click listener).</summary>
		public bool PerformOnTouchItem(View view, int position, MotionEvent e)
		{
			return false;
		}

		/// <summary>
		/// A key on the list or a row: Down and Up move the selection (taken), Enter raises ItemClick for the selected
		/// item (taken); other keys and key releases are not taken.
		/// </summary>
		public bool OnKey(View view, [GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			if (e.Action != KeyEventActions.Down)
				return false;
			if (keyCode == Keycode.DpadDown && selectedIndex < items.Count - 1)
			{
				SelectedIndex = selectedIndex + 1;
				return true;
			}
			if (keyCode == Keycode.DpadUp && selectedIndex > 0)
			{
				SelectedIndex = selectedIndex - 1;
				return true;
			}
			if (keyCode == Keycode.Enter && SelectedItem != null)
			{
				OnItemClick(SelectedItem);
				return true;
			}
			return false;
		}

		protected virtual void OnItemClick(ListItem item)
		{
			ItemClick?.Invoke(this, item);
		}
	}
}
