// Stand-in for the Mono.Android (Xamarin/.NET for Android) and AndroidX dialog, picker, drawable and RecyclerView
// types that 154's Android CompactForms use: called members only. No dialog is shown here: a dialog's buttons are
// what a test's own call to its listener stands for. A RecyclerView lays its items out at once (see it).
using System;

namespace Android.Content
{
    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnKeyListener : Android.Runtime.IJavaObject
    {
        bool OnKey(IDialogInterface dialog, Android.Views.Keycode keyCode, Android.Views.KeyEvent e);
    }
}

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        public class Builder : Java.Lang.Object
        {
            public Builder(Android.Content.Context context) { }
            // Nothing is shown here: the dialog is only made.
            public AlertDialog Show() => new AlertDialog();
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        public TimePickerDialog(Android.Content.Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) { }

        public interface IOnTimeSetListener : Android.Runtime.IJavaObject
        {
            void OnTimeSet(Android.Widget.TimePicker view, int hourOfDay, int minute);
        }
    }
}

namespace Android.Widget
{
    public class TimePicker : FrameLayout
    {
        public TimePicker(Android.Content.Context context) : base(context) { }
    }

    public class FrameLayout : Android.Views.ViewGroup
    {
        public FrameLayout(Android.Content.Context context) : base(context) { }
    }

    /// <summary>A progress spinner (154's wait dialog tints its drawable).</summary>
    public class ProgressBar : Android.Views.View
    {
        public ProgressBar(Android.Content.Context context) : base(context) { }
        public Android.Graphics.Drawables.Drawable IndeterminateDrawable { get; set; }
    }
}

namespace AndroidX.Fragment.App
{
    public class DialogFragment : Fragment, Android.Content.IDialogInterfaceOnCancelListener
    {
        public virtual Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState) => null;
        public virtual void OnCancel(Android.Content.IDialogInterface dialog) { }
    }
}

namespace Android.Graphics
{
    [Flags]
    public enum PaintFlags { AntiAlias = 1, FilterBitmap = 2, Dither = 4 }

    public enum Format { Translucent = -3 }

    /// <summary>A rectangle of integer edges (empty when it has no width or height).</summary>
    public class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;
        public bool IsEmpty => Left >= Right || Top >= Bottom;
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
    }

    public class Point : Java.Lang.Object
    {
        public int X, Y;
        public Point() { }
        public Point(int x, int y) { X = x; Y = y; }
    }

    public class Region : Java.Lang.Object
    {
        public enum Op { Difference = 0, Intersect = 1, Union = 2, Xor = 3, ReverseDifference = 4, Replace = 5 }
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2 }
}

namespace AndroidX.RecyclerView.Widget
{
    /// <summary>
    /// A list of views bound by an adapter (for 154's Android list). No message loop or drawing runs
    /// here, so the layout pass is done at once: when the adapter is set or tells of a change, the layout manager lays
    /// out every position (none is off the screen), taking a holder of the position's view type (one that held it
    /// before, else a new one from the adapter), binding it and adding its view in order; a changed item is bound again
    /// in place. With no layout manager nothing is laid out, as on Android.
    /// </summary>
    public class RecyclerView : Android.Views.ViewGroup
    {
        public const int ScrollStateIdle = 0;

        public RecyclerView(Android.Content.Context context) : base(context) { recycler = new Recycler { Owner = this }; }

        readonly Recycler recycler;
        Adapter adapter;
        LayoutManager layout;
        System.Collections.Generic.List<ViewHolder> holders = new System.Collections.Generic.List<ViewHolder>();

        public bool NestedScrollingEnabled { get; set; }
        public void SetAdapter(Adapter adapter)
        {
            this.adapter?.Owners.Remove(this);
            this.adapter = adapter;
            adapter?.Owners.Add(this);
            RequestLayoutPass();
        }
        public Adapter GetAdapter() => adapter;
        public void SetLayoutManager(LayoutManager layout) { this.layout = layout; RequestLayoutPass(); }
        public LayoutManager GetLayoutManager() => layout;
        public void SetItemAnimator(ItemAnimator animator) { }
        public void SetItemViewCacheSize(int size) { }
        public virtual void OnScrollStateChanged(int state) { }
        public virtual bool Fling(int velocityX, int velocityY) => false;

        internal void RequestLayoutPass()
        {
            if (layout == null)
                return;
            var state = new State();
            layout.OnLayoutChildren(recycler, state);
            layout.OnLayoutCompleted(state);
        }

        void Fill()
        {
            var old = holders;
            holders = new System.Collections.Generic.List<ViewHolder>();
            RemoveAllViews();
            int count = adapter == null ? 0 : adapter.ItemCount;
            for (int i = 0; i < count; i++)
            {
                int type = adapter.GetItemViewType(i);
                var holder = old.Find(h => h.ItemViewType == type);
                if (holder != null)
                    old.Remove(holder);
                else
                    holder = adapter.OnCreateViewHolder(this, type);
                holder.ItemViewType = type;
                holder.AdapterPosition = i;
                adapter.OnBindViewHolder(holder, i);
                AddView(holder.ItemView);
                holders.Add(holder);
            }
        }

        internal void Rebind(int position)
        {
            if (position >= 0 && position < holders.Count)
                adapter.OnBindViewHolder(holders[position], position);
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(Android.Views.View itemView) { ItemView = itemView; }
            public Android.Views.View ItemView { get; }
            public int AdapterPosition { get; internal set; } = -1;
            public int ItemViewType { get; internal set; }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly System.Collections.Generic.List<RecyclerView> Owners = new System.Collections.Generic.List<RecyclerView>();
            public abstract int ItemCount { get; }
            public virtual long GetItemId(int position) => -1;
            public virtual int GetItemViewType(int position) => 0;
            public abstract ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public void NotifyDataSetChanged() { foreach (var rv in Owners.ToArray()) rv.RequestLayoutPass(); }
            public void NotifyItemChanged(int position) { foreach (var rv in Owners.ToArray()) rv.Rebind(position); }
        }

        public class Recycler : Java.Lang.Object
        {
            internal RecyclerView Owner;
        }

        public class State : Java.Lang.Object
        {
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            // every position is laid out (see the class)
            public virtual void OnLayoutChildren(Recycler recycler, State state) { recycler?.Owner?.Fill(); }
            public virtual void OnLayoutCompleted(State state) { }
            public virtual bool CanScrollVertically() => false;
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
            // No animation runs here: an animation is finished as soon as it is asked for.
            public void DispatchAnimationFinished(ViewHolder viewHolder) { }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1;
        public LinearLayoutManager(Android.Content.Context context, int orientation, bool reverseLayout) { Orientation = orientation; }
        public int Orientation { get; set; }
        public override bool CanScrollVertically() => Orientation == Vertical;
        // every position is laid out here (see RecyclerView)
        public int FindFirstVisibleItemPosition() => lastCount > 0 ? 0 : -1;
        public int FindLastVisibleItemPosition() => lastCount - 1;
        int lastCount;
        public override void OnLayoutChildren(RecyclerView.Recycler recycler, RecyclerView.State state)
        {
            base.OnLayoutChildren(recycler, state);
            lastCount = recycler?.Owner?.ChildCount ?? 0;
        }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Android.Content.Context context, int spanCount) : this(context, spanCount, Vertical, false) { }
        public GridLayoutManager(Android.Content.Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { }
        public GridLayoutManager(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, Vertical, false) { }
    }

    public class SimpleItemAnimator : RecyclerView.ItemAnimator
    {
    }

    public class DefaultItemAnimator : SimpleItemAnimator
    {
        public virtual bool AnimateChange(RecyclerView.ViewHolder oldHolder, RecyclerView.ViewHolder newHolder, int fromX, int fromY, int toX, int toY) => false;
    }
}

namespace Android.Views
{
    /// <summary>A dialog's or activity's window: its flags and its decor view's system UI visibility are kept.</summary>
    public class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }
        public View DecorView { get; } = new View();
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { Flags = (Flags & ~mask) | (flags & mask); }
        public void AddFlags(WindowManagerFlags flags) { Flags |= flags; }
        public void ClearFlags(WindowManagerFlags flags) { Flags &= ~flags; }
        public Android.Graphics.Color StatusBarColor { get; private set; }
        public void SetDimAmount(float amount) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable) { }
        public void SetStatusBarColor(Android.Graphics.Color color) { StatusBarColor = color; }
    }

    public enum WindowFeatures { NoTitle = 1 }

    [Flags]
    public enum WindowManagerFlags { DrawsSystemBarBackgrounds = int.MinValue, DimBehind = 2, NotFocusable = 8, TranslucentStatus = 67108864, TranslucentNavigation = 134217728 }

    [Flags]
    public enum StatusBarVisibility { Visible = 0, Hidden = 1 }

    [Flags]
    public enum SystemUiFlags { HideNavigation = 2, Fullscreen = 4, LayoutStable = 256, LayoutHideNavigation = 512, LayoutFullscreen = 1024, Immersive = 2048, ImmersiveSticky = 4096 }
}

namespace Android.Widget
{
    public class ScrollView : FrameLayout
    {
        public ScrollView(Android.Content.Context context) : base(context) { }
    }
}
