using System;
using Android.Content;
using Android.Util;
using AndroidX.RecyclerView.Widget;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// A modified version of class RecyclerView.LayoutManager which protects class 
    /// HorizontalScrollOffsetComputer and VerticalScrollOffsetComputer from crushes
    /// when OnLayoutChildren is called in unstable time 
    /// </summary>
    public class CustomGridLayoutManager : GridLayoutManager
    {
        /// <summary>
        /// True while base layout runs; reset after completion or when the layout throws.
        /// </summary>
        bool _inLayout;
        RecyclerView.Recycler _lastRecycler;                
        bool _canScroll = true;

        public CustomGridLayoutManager(Context context, int spanCount) : base(context, spanCount)
        {
        }

        public CustomGridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, spanCount, orientation, reverseLayout)
        {
        }

        public CustomGridLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public bool IsInLayout
        {
            get { return _inLayout; }
        }

        /// <summary>
        /// Layout errors from index bounds are swallowed so a layout during an unstable data change
        /// does not crash the app; that layout pass is then skipped.
        /// </summary>
        public override void OnLayoutChildren(RecyclerView.Recycler recycler, RecyclerView.State state)
        {
            try
            {
                _inLayout = true;
                base.OnLayoutChildren(recycler, state);
            }
            catch (Java.Lang.IndexOutOfBoundsException)
            {
                // VerticalScrollOffsetComputer can threw an Exception:
                // IndexOutOfBoundsException: Index: 28, Size: 0
                _inLayout = false;
            }
        }

        public override void OnLayoutCompleted(RecyclerView.State state)
        {
            _inLayout = false;
            base.OnLayoutCompleted(state);
        }

        // Can be usefull when active Snackbar is present on the screen
        public override bool CanScrollVertically()
        {
            // Vertical scrolling can be switched off without changing the base manager's
            // orientation.
            return _canScroll && base.CanScrollVertically();
        }

        public bool ScrollVerticallyEnabled
        {
            get
            {
                return _canScroll;
            }
            set
            {
                _canScroll = value;
            }
        }
    }
}
