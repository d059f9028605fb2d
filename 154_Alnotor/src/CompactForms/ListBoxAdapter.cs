/*
 * Two adapters hand the items of a ListBox.ListItemCollection to Android list views: the first to
 * a classic adapter view, the second to a RecyclerView. Both can put an extra "not selected" row
 * at position 0, which shifts every real item down by one. Each ListItem builds or reuses its own
 * row view, and the adapter passes it flags for gray striping and selection marking. The first
 * adapter can keep built views in eight dictionaries keyed by position, and UpdateItems empties
 * them. The second wraps every row in a container and guards against the collection changing size
 * while a row is built.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Each position maps to a ListItem, shifted by one when WithEmptyItem is set, and that item
	/// produces the row view.
	/// </summary>
	public class ListBoxAdapter : BaseAdapter<ListItem>, IFilterable
	{
		public ListBoxAdapter(ListBox.ListItemCollection items)
		{
			_emptyListItem = items.EmptyListItem;
			Filter = new FilterEx(this);
			UpdateItems(items);
		}

		/// <summary>
		/// All eight view caches are cleared here, because a cached view keyed by position would
		/// otherwise show the old collection's item at that position.
		/// </summary>
		public void UpdateItems(ListBox.ListItemCollection items)
		{
			_emptyListItem = items.EmptyListItem;
			Items = items;
			foreach (var c in new[] { _cache, _cacheSelected, _cacheSelectedChecked, _cacheGrayed, _cacheGrayedChecked, _cacheSelectedGrayed, _cacheSelectedGrayedChecked, _cacheChecked })
				c.Clear();
		}

		public bool WithEmptyItem { get; set; }

		public bool UseCaching { get; set; }

		public ListBox.ListItemCollection Items { get; private set; }

		/// <summary>
		/// The empty row adds one to the real count, so three items give a Count of 4.
		/// </summary>
		public override int Count
		{
			get {
				return WithEmptyItem ? Items.Count + 1 : Items.Count;
			}
		}

		/// <summary>
		/// Created lazily and reused; UpdateItems replaces it with the collection's own
		/// EmptyListItem, which may be null and then leads back here.
		/// </summary>
		internal ListItem EmptyListItem
		{
			get {
				if (_emptyListItem == null)
					_emptyListItem = new MultiLineListItem(LR.Get("not selected"), "") { DrawBorder = false };
				return _emptyListItem;
			}
		}

		public Filter Filter { get; set; }

		public override ListItem this[int position]
		{
			get {
				if (WithEmptyItem)
				{
					if (position == 0)
						return EmptyListItem;
					return Items[position - 1];
				}
				return Items[position];
			}
		}

		/// <summary>
		/// With the empty row the ids run one behind the positions, so position 0 gives -1 and
		/// position 1 gives 0.
		/// </summary>
		public override long GetItemId(int position)
		{
			return WithEmptyItem ? position - 1 : position;
		}

		/// <summary>
		/// The view type comes from the item's own GetViewType, using the same empty-row shift as
		/// the indexer. Any exception is logged and type 0 is returned.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			try
			{
				if(WithEmptyItem)
				{
					if(position == 0)
						return EmptyListItem.GetViewType();

					position--;
				}

				return Items[position].GetViewType();
			}
			catch(Exception e)
			{
				Log.Write("ListBoxAdapter::GetItemViewType", e);
				return 0;
			}
		}

		private View GetViewCache(System.Collections.Generic.Dictionary<int, View> cache, int position)
		{
			View view;
			cache.TryGetValue(position, out view);
			return view;
		}

		/// <summary>
		/// First the item is resolved, then the gray, checked and selected flags. Next comes a
		/// cached view when caching is on; otherwise a new view is built or convertView is
		/// converted. A view that was built or converted is stored back in the cache.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			try
			{ 
				ListItem item;
				if (WithEmptyItem)
					item = position == 0 ? EmptyListItem : Items[position - 1];
				else
					item = Items[position];

				// Stripes count rows, not items: with two columns, position 3 is row 1 and turns
				// gray, while position 5 is row 2 and does not. Items that cannot be selected are
				// never gray, and neither is any row in arrow mode.
				bool gray = false;
				if(GrayscaleEvenItems)
				{
					int row = position / item.HostListBox.ColumnsCount;

					if(item.CanSelect && !Common.IsArrows && row % 2 != 0)
						gray = true;
				}

				bool isChecked = false;
				if(item.HostListBox != null)
				{
					if(item.HostListBox.Checkable)
						isChecked = item.Checked;
				}

				// The selection mark is only drawn in arrow mode, and only when the host ListBox
				// asks for selected items to be marked.
				bool startSelected = false;
				if(Common.IsArrows && item.HostListBox != null)
				{
					if(item.HostListBox.MarkSelectedItems)
						startSelected = position == SelectedIndex;
				}

				View view = null;

				System.Collections.Generic.Dictionary<int, View> cache = null;

				// The three flags pick one of eight caches, so a cached view is only reused for a
				// position shown in exactly the same state.
				if (UseCaching)
				{
					if(gray)
						if(startSelected)
							cache = isChecked ? _cacheSelectedGrayedChecked : _cacheSelectedGrayed;
						else
							cache = isChecked ? _cacheGrayedChecked : _cacheGrayed;
					else
						if(startSelected)
							cache = isChecked ? _cacheSelectedChecked : _cacheSelected;
						else
							cache = isChecked ? _cacheChecked : _cache;

					view = GetViewCache(cache, position);
				}
				
				// newCell stays true only when the view came from the cache. Such a view is
				// returned as is, without being converted or stored again.
				bool newCell = true;
				// With the empty row in the list, convertView is ignored and a fresh view is
				// built, because a recycled view could belong to a row of a different kind.
				if(convertView == null || WithEmptyItem)
				{
					if (view == null)
					{
						view = item.GetItemView(parent, gray, startSelected);
						newCell = false;
					}
				}

				if(view == null)
				{ 
					view = item.ConvertView(parent, convertView, gray, startSelected);
					newCell = false;
				}

				if(UseCaching && !newCell)
				{
					SetCache(cache, position, view);
				}

				return view;
			}
			catch(Exception e)
			{
				// On any failure an empty View is returned, so the list keeps drawing instead of
				// throwing.
				Log.Write("ListBoxAdapter::GetView", e);
                return new View(parent.Context);
			}
		}

		/// <summary>
		/// GetView compares this with the position when deciding on the selection mark; -1 matches
		/// no row.
		/// </summary>
		public int SelectedIndex = -1;
		public bool GrayscaleEvenItems = true;

		/// <summary>
		/// Storing the same position again replaces the older view, so each cache keeps at most one
		/// view per position.
		/// </summary>
		private void SetCache(System.Collections.Generic.Dictionary<int, View> cache, int position, View view)
		{
			if(cache != null)
			{
				if(cache.ContainsKey(position))
					cache[position] = view;
				else
					cache.Add(position, view);
			}
		}

		/// <summary>
		/// Filtering reads the adapter's current Items through the reference kept here.
		/// </summary>
		private class FilterEx: Filter
		{
			private ListBoxAdapter _adapt;
			public FilterEx(ListBoxAdapter adapt)
			{
				_adapt = adapt;
			}

			protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
			{
				return new FilterResults() { Values = new Java.Util.ArrayList(_adapt.Items) };
			}

			protected override void PublishResults(Java.Lang.ICharSequence constraint, Filter.FilterResults results)
			{ }
		}

		private ListItem _emptyListItem;
		/// <summary>
		/// The caches are keyed by adapter position, which includes the empty-row shift.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<int, View> _cache = new System.Collections.Generic.Dictionary<int, View>();
		private readonly System.Collections.Generic.Dictionary<int, View> _cacheSelected = new System.Collections.Generic.Dictionary<int, View>();
		private readonly System.Collections.Generic.Dictionary<int, View> _cacheSelectedChecked = new System.Collections.Generic.Dictionary<int, View>();
		private readonly System.Collections.Generic.Dictionary<int, View> _cacheGrayed = new System.Collections.Generic.Dictionary<int, View>();
		private readonly System.Collections.Generic.Dictionary<int, View> _cacheGrayedChecked = new System.Collections.Generic.Dictionary<int, View>();
		private readonly System.Collections.Generic.Dictionary<int, View> _cacheSelectedGrayed = new System.Collections.Generic.Dictionary<int, View>();
		private readonly System.Collections.Generic.Dictionary<int, View> _cacheSelectedGrayedChecked = new System.Collections.Generic.Dictionary<int, View>();
		private readonly System.Collections.Generic.Dictionary<int, View> _cacheChecked = new System.Collections.Generic.Dictionary<int, View>();

		/// <summary>
		/// Every item gets the notice so that it can remeasure or restyle itself; rows already
		/// built are not refreshed here.
		/// </summary>
		public void OnFontChanged()
		{
			foreach (var rec in Items)
				rec.OnFontChanged();
		}
	}

	/// <summary>
	/// Each row is a ListItemViewContainer holding the ListItem's own view as its first child.
	/// OnBindViewHolder swaps that child only when the item returns a different view.
	/// </summary>
	public class ListBoxAdapterRecycler : global::AndroidX.RecyclerView.Widget.RecyclerView.Adapter
	{
		private ListBox.ListItemCollection _items;

		private ListItem _emptyListItem;

		public ListBoxAdapterRecycler(ListBox.ListItemCollection items)
		{
			UpdateItems(items);
		}

		public void UpdateItems(ListBox.ListItemCollection items)
		{
			Items = items;
		}

		public bool WithEmptyItem { get; set; }

		/// <summary>
		/// Setting the collection notifies the RecyclerView at once, so no separate refresh call is
		/// needed after UpdateItems.
		/// </summary>
		public ListBox.ListItemCollection Items
		{
			get {
				return _items;
			}
			private set {
				_items = value;
				NotifyDataSetChanged();
			}
		}
		public int Count
		{
			get{
				return ItemCount;
			}
		}

		/// <summary>
		/// While _oldItemCountOnError holds a count, that count is reported instead of the live
		/// one. The view then stays consistent with what it last laid out until the deferred
		/// refresh resets it.
		/// </summary>
		public override int ItemCount
		{
			get {
				if (Items == null)
					return 0;
				if (_oldItemCountOnError >= 0)
					return _oldItemCountOnError;

				return WithEmptyItem ? Items.Count + 1 : Items.Count;
			}
		}

		/// <summary>
		/// Items are indexed directly here, with no shift for the empty row; GetItemAt applies the
		/// shift.
		/// </summary>
		public ListItem GetItem(int position)
		{
			return Items[position];
		}

		public override long GetItemId(int position)
		{
			return WithEmptyItem ? position - 1 : position;
		}

		ListItem EmptyListItem
		{
			get
			{
				if(_emptyListItem == null)
					_emptyListItem = new MultiLineListItem(LR.Get("not selected"), "") { DrawBorder = false };
				return _emptyListItem;
			}
		}

		public ListItem GetItemAt(int position)
		{
			if (WithEmptyItem)
			{
				if (position == 0)
					return EmptyListItem;
				return Items[position - 1];
			}
			return Items[position];
		}

		public bool GrayscaleEvenItems;

		/// <summary>
		/// -1 means no pending mismatch. Any other value is the item count seen just before a row
		/// build in which the collection changed size.
		/// </summary>
		private int _oldItemCountOnError = -1;

		private int _selectedIndex=-1;

		/// <summary>
		/// The previously selected row and the newly selected row are both redrawn, so the mark
		/// moves from one to the other. -1 skips that side.
		/// </summary>
		public int SelectedIndex
		{
			get {
				return _selectedIndex;
			}
			set {
				if(_selectedIndex != -1)
				{
					var items = Items.Owner;
					NotifyItemChangedThreadSafe(_selectedIndex);
				}

				_selectedIndex = value;

				if(_selectedIndex != -1)
				{
					var items = Items.Owner;
					NotifyItemChangedThreadSafe(_selectedIndex);
				}
			}
		}

		/// <summary>
		/// The change notice runs through FormStack.InvokeIfNeeded, so the setter can be called
		/// from a thread other than the UI thread.
		/// </summary>
		void NotifyItemChangedThreadSafe(int index)
		{
			FormStack.InvokeIfNeeded(() => {
				NotifyItemChanged(index);
			});
		}

		/// <summary>
		/// Marking needs arrow mode and an owner ListBox that has MarkSelectedItems set.
		/// </summary>
		bool NeedMarkSelectedItem
		{
			get {
				return Common.IsArrows && Items.Owner != null && Items.Owner.MarkSelectedItems;
			}
		}

		/// <summary>
		/// The container's current first child is passed to GetView as the view to convert.
		/// </summary>
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var vh = holder as ListItemViewHolder;
			if(vh != null)
			{
				var cont = vh.ItemView as ListItemViewContainer;
				View view = null;
				if(cont != null && cont.ChildCount > 0)
					view = cont.GetChildAt(0);

				// A second child, when there is one, is hidden rather than removed.
				if(cont != null && cont.ChildCount >= 2)
				{
					cont.GetChildAt(1).Visibility = ViewStates.Gone;
				}

				View newView = GetView(position, view, cont);
				if(cont != null)
				{
					// The children are only replaced when the container is empty or GetView
					// returned a new view. A view that was converted in place stays attached.
					if(cont.ChildCount <= 0 || newView != view)
					{
						cont.RemoveAllViews();
						cont.AddView(newView);
					}
				}
			}
		}

		/// <summary>
		/// Every view type gets the same kind of empty container. The row content is added later by
		/// OnBindViewHolder, and the container itself does not take focus.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
            var container = new ListItemViewContainer(parent.Context);
            container.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

			var vh = new ListItemViewHolder(container);

			container.Focusable = false;

			return vh;
		}

		/// <summary>
		/// The gray and selection flags are worked out as in the other adapter, without the check
		/// state. The item decides through CanConvertView whether the old child can be reused.
		/// </summary>
		View GetView(int position, View convertView, ViewGroup parent)
		{
			try
			{ 
				ListItem item;

				// The count is read before the item is fetched and compared after it, to detect
				// the collection growing or shrinking during the build.
				int oldCount = Items.Count;

				if (WithEmptyItem)
					item = position == 0 ? EmptyListItem : Items[position - 1];
				else
					item = Items[position];

				// After a size change, ItemCount keeps reporting the earlier count until
				// StartOnErrorGetItemUpdate resets it and refreshes the view.
				if(oldCount != Items.Count)
				{
					_oldItemCountOnError = oldCount;
					StartOnErrorGetItemUpdate();
				}

				bool gray = false;
				if(GrayscaleEvenItems && item.CanSelect)
				{
					int row = position / item.HostListBox.ColumnsCount;

					if(!Common.IsArrows && row % 2 != 0)
						gray = true;
				}

				bool startSelected = false;
				if(NeedMarkSelectedItem)
				{
					startSelected = position == SelectedIndex;
				}

				View view = null;

				if (item.CanConvertView(parent, convertView))
					view = item.ConvertView(parent, convertView, gray, startSelected);
				else
					view = item.GetItemView(parent, gray, startSelected);

				return view;
			}
			catch(Exception e)
			{
				try
				{
					string currentAction = "";
					Alnotor.Parsing.ILocalScope scope = null;
					// For the log entry, the session variable "CurrentAction" is read with a null
					// scope. A failure while logging is swallowed by the inner catch.
					object action = TextMarkup.SessionUtils.GetVariable("CurrentAction", scope);
					if (action != null)
						currentAction = action.ToString();

					Log.Write($"ListBoxAdapter::GetView position = {position}, Count = {ItemCount}, CA = {currentAction}", e);
				}
				catch{ }
                // An empty View is returned so that binding still has a child to add.
                return new View(Common.Context);
			}
		}

		public void OnFontChanged()
		{
			foreach (var rec in Items)
				rec.OnFontChanged();
		}

		/// <summary>
		/// A thread-pool item queues the reset and the full refresh through FormStack.Invoke, so
		/// both run after the current bind has finished.
		/// </summary>
		private void StartOnErrorGetItemUpdate()
		{
			System.Threading.ThreadPool.QueueUserWorkItem(o => {
				FormStack.Invoke(() => {
			   		_oldItemCountOnError = -1;
					NotifyDataSetChanged();
				}); });
		}
	}
}
