// Stand-in for the Mono.Android (Xamarin/.NET for Android) and Material types that 154's Android combo box (ComboBox,
// CustomAutoCompleteTextView) calls: called members only. No drop-down popup is shown here: a pick
// from it is the item click listener's own OnItemClick.
using System;

namespace Android.Widget
{
    /// <summary>A view over an adapter's items.</summary>
    public abstract class AdapterView : Android.Views.ViewGroup
    {
        public AdapterView(Android.Content.Context context) : base(context) { }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, Android.Views.View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }
            public AdapterView Parent { get; }
            public Android.Views.View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public interface IOnItemClickListener : Android.Runtime.IJavaObject
        {
            void OnItemClick(AdapterView parent, Android.Views.View view, int position, long id);
        }
    }

    /// <summary>
    /// An editable text view with a drop-down of its adapter's items: the drop-down's width and the item click listener
    /// are kept; no popup shows, so no item click comes by itself.
    /// </summary>
    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public BaseAdapter Adapter { get; set; }
        public AdapterView.IOnItemClickListener OnItemClickListener { get; set; }
        public int DropDownWidth { get; set; }
        // AdapterView.OnItemSelectedListener of its drop-down list: no list shows here, so nothing raises it
        public event EventHandler<AdapterView.ItemSelectedEventArgs> ItemSelected { add { } remove { } }
    }
}

namespace Android.Text
{
    /// <summary>A text view's editable text.</summary>
    public interface IEditable : Java.Lang.ICharSequence
    {
        void Clear();
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }
}

namespace Google.Android.Material.TextField
{
    /// <summary>Material's text field frame: it lays its edit view out (a LinearLayout here) and keeps its error text.</summary>
    public class TextInputLayout : global::Android.Widget.LinearLayout
    {
        public TextInputLayout(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context) { }
        public string Error { get; set; }
    }
}
