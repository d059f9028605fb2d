/*
 * A spinner that reports when its dropdown closes, and not only when an item is picked. A click
 * marks the owning ComboBox as popped up, matches the dropdown width to the parent view, sets
 * mOpenInitiated and opens the platform dropdown. When the window later regains focus with that
 * flag set, PerformClosedEvent clears both and raises ItemSelectedEx. It passes a -1 position and
 * id when the adapter recorded ExcapePressed.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Alnotor.Compact.Common;
using Alnotor.Compact.Common.Android;

namespace Alnotor.CompactForms
{
    public class CustomSpinner : AppCompatSpinner
    {
        public CustomSpinner(Context context)
            : base(context, 0)
        {
        }

        /// <summary>
        /// Set when a dropdown opens and cleared by PerformClosedEvent, so each open yields at most
        /// one closed event from focus changes.
        /// </summary>
        private bool mOpenInitiated;

        public event EventHandler<AdapterView.ItemSelectedEventArgs> ItemSelectedEx;

        /// <summary>
        /// Always takes the platform dropdown path. The popped-up flag set here is cleared again in
        /// PerformClosedEvent.
        /// </summary>
        public override bool PerformClick()
        {
            ComboBox.SetPoppedUp(true);
            return PerformOriginalClick();
        }

        AlertDialog _lastAd = null;

        private bool PerformCustomClick()
        {
            if (_lastAd != null)
                return true;

            AlertDialog.Builder ddlg = new AlertDialog.Builder(Common.Context);
            ListBox listbox = new ListBox(Common.Context);
            listbox.LayoutParameters = new ViewGroup.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.MatchParent);

            ComboBox rmList = Parent as ComboBox;

            listbox.SetItemsCollection(rmList.Items, -1, false);

            listbox.ItemClick += Listbox_ItemClick;

            ddlg.SetView(listbox);

            _lastAd = ddlg.Create();
            _lastAd.Show();
            _lastAd.Window.SetLayout((Parent as View).Width, (FormStack.OwnerFormHeight * 3) / 4);
            mOpenInitiated = true;

            return true;
        }

        private bool PerformOriginalClick()
        {
            // The parent must be a View. Its width is applied before opening so the list lines up
            // with the combo box it sits in.
            DropDownWidth = (Parent as View).Width;
            mOpenInitiated = true;
            return base.PerformClick();
        }

        void Listbox_ItemClick(object sender, ListItem item)
        {
            if (_lastAd == null)
                return;

            _lastAd.Dismiss();
            _lastAd = null;
        }

        public void PerformClosedEvent()
        {
            ComboBox.SetPoppedUp(false);
            mOpenInitiated = false;
            if (ItemSelectedEx != null)
            {
                /*При нажатии "Отмена" необходимо вызывать ItemSelected с кастомными аргументами, чтобы в дальнейшем произошел возврат на предыдущее значение*/
                bool isExscapePressed = false;
                var adapter = Adapter as ListBoxFixedItemCountMeasure;
                if (adapter != null && adapter.ExcapePressed)
                    isExscapePressed = true;

                AdapterView.ItemSelectedEventArgs args = null;
                if (isExscapePressed)
                {
                    // A null view with -1 position and id tells the handler that no item was
                    // chosen.
                    args = new AdapterView.ItemSelectedEventArgs(this, null, -1, -1);
                }
                else
                {
                    args = new AdapterView.ItemSelectedEventArgs(this, SelectedView, SelectedItemPosition, SelectedItemId);
                }
                ItemSelectedEx(this, args);
            }
        }

        public bool IsHasBeenOpened()
        {
            return mOpenInitiated;
        }

        public override void OnWindowFocusChanged(bool hasWindowFocus)
        {
            base.OnWindowFocusChanged(hasWindowFocus);

            // Regaining focus after an open is taken as the dropdown having closed. The flag check
            // keeps ordinary focus changes from raising the event.
            if (IsHasBeenOpened() && hasWindowFocus)
                PerformClosedEvent();
        }
    }
}
