/*
 * Feeds a ViewPager four pages built from only two existing views: positions 0 and 2 show the
 * masked edit text, and positions 1 and 3 show the platform DatePicker. Because the same instances
 * are reused across positions, InstantiateItem detaches a view before adding it, DestroyItem
 * leaves pages in place, and GetItemPosition reports every page as gone, so a data-set change
 * re-instantiates them all.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Alnotor.CompactForms.MaskedEditText;
using Google.Android.Material.DatePicker;
using System;
using AndroidX.ViewPager.Widget;

namespace Alnotor.CompactForms.DatePicker
{
    public class NewDatePickerAdapter : PagerAdapter
    {
        /// <summary>
        /// View-type tags, compared only inside this class.
        /// </summary>
        private const int VIEW_TYPE_DATEPICKER = 100;
        private const int VIEW_TYPE_DATEEDIT = 101;

        Android.Widget.DatePicker datePicker;
        MaskedEditText.MaskedEditText editText;

        public NewDatePickerAdapter(Android.Widget.DatePicker datePicker, MaskedEditText.MaskedEditText editText)
        {
            this.editText = editText;
            this.datePicker = datePicker;
        }

        /// <summary>
        /// Nothing is inflated: the stored instance is returned, and container and listPosition are
        /// not used.
        /// </summary>
        View InflateView(int viewType, ViewGroup container, int listPosition)
        {
            View result = null;

            if (viewType == VIEW_TYPE_DATEEDIT)
            {
                result = editText;
            }
            else
            {
                result = datePicker;
            }

            return result;
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            int viewType = GetItemViewType(position);
            var view = InflateView(viewType, container, 0);

            // A view can have only one parent and AddView throws otherwise; positions sharing an
            // instance may find it still attached from an earlier position.
            if (view.Parent != null)
            {
                container.RemoveView(view);
            }

            container.AddView(view);

            return view;
        }

        /// <summary>
        /// Leaves the view attached; the next InstantiateItem for a position sharing it detaches
        /// and re-adds it.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public override int GetItemPosition(Java.Lang.Object @object)
        {
            // Every page counts as removed, so NotifyDataSetChanged rebuilds all four.
            return PositionNone;
        }

        public override int Count
        {
            get { return 4; }
        }

        /// <summary>
        /// Positions 1 and 3 map to the date picker; every other position, including out-of-range
        /// ones, maps to the edit text.
        /// </summary>
        private int GetItemViewType(int listposition)
        {
            switch (listposition)
            {
                case 1:
                case 3:
                    return VIEW_TYPE_DATEPICKER;

                default:
                    break;
            }

            return VIEW_TYPE_DATEEDIT;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            // InstantiateItem returns the view itself as the key object, so an identity check is
            // enough.
            return view == @object;
        }
    }
}
