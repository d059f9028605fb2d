/*
 * A RecyclerView is set up for ListBox rows: it has a styled scrollbar theme, a custom item
 * animator, a cache of 20 off-screen item views and no nested scrolling. While the parent ListBox
 * is fetching, vertical flings are cancelled and every touch is consumed. The ListBox's refreshing
 * indicator is switched on and off here, and switched off whenever the view is hidden.
 * InvalidateViews postpones itself while scrolling or layout is in progress, then redraws only the
 * visible rows.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Alnotor.CompactForms
{
	public class MyRecyclerView : RecyclerView
	{
		public delegate void ScrollStateChangedEventHandler(object sender, int state);
		public event ScrollStateChangedEventHandler ScrollStateChanged;

		public MyRecyclerView(Context context): base(new Android.Views.ContextThemeWrapper(context, Resource.Style.ScrollbarRecyclerView)) 
		{
			_init();
		}

		public ListBoxAdapterRecycler Adapter
		{
			get {
				return GetAdapter() as ListBoxAdapterRecycler;
			}
		}

		public bool SmoothScrollbarEnabled { get; set; }

		public bool IsInLayout
		{
			get {
				var lm = GetLayoutManager() as CustomGridLayoutManager;
				if(lm == null)
					return false;

				return lm.IsInLayout;
			}
		}

		/// <summary>
		/// Retries every 100 ms until scrolling and layout have both stopped, then notifies each
		/// position from the first to the last visible row.
		/// </summary>
		public void InvalidateViews()
		{
			var lm = GetLayoutManager() as CustomGridLayoutManager;
			if(lm == null)
				return;

			if (_isScrolling || IsInLayout)
			{
				PostDelayed(() => InvalidateViews(), 100);
				return;
			}

			int first = lm.FindFirstVisibleItemPosition();
			int last = lm.FindLastVisibleItemPosition();
			for (int i = first; i <= last; i++)
				Adapter.NotifyItemChanged(i);
		}

		public void SetSelection(int selectedIndex)
		{
			Adapter.SelectedIndex = selectedIndex;
		}
		
		private bool _isScrolling;

		public bool IsScrolling
		{
			get {
				return _isScrolling;
			}
		}

	 	public bool NoFetchDisplay { get; set; }

		protected override void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility)
		{
			 base.OnVisibilityChanged(changedView, visibility);

			if(visibility != ViewStates.Visible)
			{
				StopItemFetchDisplayInt();
			}
		}
		
		/// <summary>
		/// Any state other than idle counts as scrolling, which InvalidateViews checks before
		/// redrawing.
		/// </summary>
		public override void OnScrollStateChanged(int state)
		{
			_isScrolling = state != ScrollStateIdle;
			base.OnScrollStateChanged(state);
			ScrollStateChanged?.Invoke(this, state);
		}

		public bool IsInFetch => ParentListBox != null && ParentListBox.IsInFetch;

		public void StartItemFetchDisplay()
		{
			StartItemFetchDisplayInt();
		}

		/// <summary>
		/// The data-set refresh is posted, so it runs after the current UI pass rather than inside
		/// it.
		/// </summary>
		public void StopItemFetchDisplay(bool needFrefresh)
		{
			ParentListBox?.SetRefrehingState(false);
			
			PostInvalidate();
			
			if(needFrefresh)
				Post(() => {
					Adapter.NotifyDataSetChanged();
				});
		}

		/// <summary>
		/// A fling during a fetch keeps only its horizontal part. Otherwise the vertical speed is
		/// reduced to 80%, so 5000 becomes 4000.
		/// </summary>
		public override bool Fling(int velocityX, int velocityY)
		{
			if (IsInFetch)
			{
				velocityY = 0;
			}
			else
			{
				velocityY = (int)(velocityY * 0.8);
			}

			return base.Fling(velocityX, velocityY);
		}

		/// <summary>
		/// Arrow-key scrolling is reset on any touch, even one that is swallowed. An exception
		/// raised while dispatching is logged and the touch is reported as not handled.
		/// </summary>
		public override bool DispatchTouchEvent(MotionEvent e)
		{
			Common.IsScrollingByArrows = false;

			if (IsInFetch)
				return true;
			
			try
			{
				return base.DispatchTouchEvent(e);
			}
			catch (System.Exception ex)
			{
				Log.Write("Ошибка при обработке MyRecyclerView.DispatchTouchEvent", ex, Log.LogType.Warning);

				return false;
			}
		}

		/// <summary>
		/// The ListBox is either the direct parent or the grandparent, as when a swipe-refresh
		/// layout wraps this view.
		/// </summary>
		private ListBox ParentListBox
		{
			get{
				var listBox = Parent as ListBox;
				return listBox ?? Parent?.Parent as ListBox;
			}
		}

		private void StartItemFetchDisplayInt()
		{
			try
			{
				ParentListBox?.SetRefrehingState(true);
			}catch(System.Exception ex)
			{
				Log.Write("Ошибка в StartItemFetchDisplayInt", ex, Log.LogType.Warning);
			}
		}

		private void StopItemFetchDisplayInt()
		{
			try
			{
				ParentListBox?.SetRefrehingState(false);
			}catch(System.Exception ex)
			{
				Log.Write("Ошибка в StopItemFetchDisplayInt", ex, Log.LogType.Warning);
			}
		}


		private void _init()
		{
			var animator = new CustomMultiColumnItemAnimator();
			SetItemAnimator(animator);
			NestedScrollingEnabled = false;
			
			SetItemViewCacheSize(20);
		}
	}
}
