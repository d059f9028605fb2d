// Stand-in for the Mono.Android (Xamarin/.NET for Android) list adapters, filter and AndroidX SwipeRefreshLayout that
// 154's Android list calls: called members only. An adapter keeps its items and hands out the views
// its subclass makes; no list view draws them here.
using System;

namespace Android.Widget
{
    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public virtual int GetItemViewType(int position) => 0;
        public abstract Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent);
        // no list view observes an adapter here (no drop-down shows)
        public void NotifyDataSetChanged() { }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    /// <summary>An adapter over a list it keeps (items added in order).</summary>
    public class ArrayAdapter<T> : BaseAdapter
    {
        readonly System.Collections.Generic.List<T> items = new System.Collections.Generic.List<T>();
        public ArrayAdapter(Android.Content.Context context, int textViewResourceId) { }
        public void Add(T item) { items.Add(item); }
        public T GetItem(int position) => items[position];
        public override int Count => items.Count;
        public override long GetItemId(int position) => position;
        // the plain adapter would inflate textViewResourceId: no layout is inflated here
        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent) => null;
    }

    public interface IFilterable : Android.Runtime.IJavaObject
    {
        Filter Filter { get; }
    }

    /// <summary>A filter of an adapter's items (the adapter's subclass says how).</summary>
    public abstract class Filter : Java.Lang.Object
    {
        public class FilterResults : Java.Lang.Object
        {
            public Java.Lang.Object Values { get; set; }
        }
        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);
        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    /// <summary>A pull-to-refresh frame round one list: it keeps whether its refresh indicator shows.</summary>
    public class SwipeRefreshLayout : Android.Views.ViewGroup
    {
        public SwipeRefreshLayout(Android.Content.Context context) : base(context) { }
        public bool Refreshing { get; set; }
    }
}
