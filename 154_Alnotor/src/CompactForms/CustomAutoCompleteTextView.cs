/*
 * A text field that cannot be edited, used as a dropdown picker. Its input type is Null, and
 * AfterTextChanged clears any text that this class did not set itself behind the notClearText
 * guard. A click opens the dropdown at the parent's width, marks ComboBox as popped up and resets
 * the adapter's record of the last key and touch. PerformClosedEvent asks the adapter whether a
 * real choice happened and raises ItemSelectedEx with either the stored selection or -1. Item
 * clicks store the selection and set the text. Events are posted to the view's message queue
 * rather than raised inline.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Text;
using Android.Views;

namespace Alnotor.CompactForms
{
	public class CustomAutoCompleteTextView : AutoCompleteTextView, AdapterView.IOnItemClickListener
	{
		bool mOpenInitiated;
	    /// <summary>
	    /// Set only around the class's own Text assignments so the change handler keeps that text.
	    /// </summary>
	    bool notClearText = false;

        public CustomAutoCompleteTextView(Context context): base(context, null, Resource.Attribute.autoCompleteTextViewStyle)
        {
            OnItemClickListener = this;
            InputType = Android.Text.InputTypes.Null;
            AfterTextChanged += CustomAutoCompleteTextView_AfterTextChanged;
        }

        private void CustomAutoCompleteTextView_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            if (!notClearText)
            {
                e.Editable.Clear();
            }
        }

        public int SelectedItemPosition { get; private set; }
        public long SelectedItemId { get; private set; }
        public Android.Views.View SelectedView { get; private set; }

        private void CustomAutoCompleteTextView_ItemSelectionCleared(object sender, EventArgs e)
        {
            this.SelectedItemPosition = -1;
            this.SelectedItemId = 0;
        }

        private void CustomAutoCompleteTextView_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            this.SelectedItemPosition = e.Position;
            this.SelectedItemId = e.Id;
            this.SelectedView = e.View;
        }

		public override bool PerformClick()
		{
			ComboBox.SetPoppedUp(true);
            return PerformOriginalClick();
		}

        private bool PerformOriginalClick()
        {
            // Sizes the dropdown to the parent view's current width; this needs the parent to be a
            // View.
            DropDownWidth = ((View)Parent).Width;
            mOpenInitiated = true;

            var lbAdapter = this.Adapter as ListBoxFixedItemCountMeasure;
            // Clears the key and touch record so IsSelectionWas only reflects input made during
            // this opening.
            lbAdapter?.ResetLastKey();
            return base.PerformClick();
        }

        public event EventHandler<AdapterView.ItemSelectedEventArgs> ItemSelectedEx;

		/// <summary>
		/// When the adapter reports no Enter or recent touch, the closing is reported as position
		/// -1 and id -1. Otherwise it reports the last stored position, id and view.
		/// </summary>
		public void PerformClosedEvent()
		{
			ComboBox.SetPoppedUp(false);
            mOpenInitiated = false;
            var isel = this.ItemSelectedEx;
			if (isel != null)
			{
                bool hasNoSelection = false;

                var castedAdapter = this.Adapter as ListBoxFixedItemCountMeasure;
                if (castedAdapter != null)
                {
                    if (!castedAdapter.IsSelectionWas)
                    {
                        hasNoSelection = true;
                    }
                }

                AdapterView.ItemSelectedEventArgs ea = null;
                if (hasNoSelection)
                {
                    ea = new AdapterView.ItemSelectedEventArgs(null, null, -1, -1);
                }
                else
                {
                    ea = new AdapterView.ItemSelectedEventArgs(null, this.SelectedView, this.SelectedItemPosition, this.SelectedItemId);
                }
              
				Post(() => isel(this, ea));
			}
		}

		public bool IsHasBeenOpened()
		{
			return mOpenInitiated;
		}

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // The selection is stored before the adapter check, so it is kept even when the
            // adapter is not a ListBoxAdapter.
            var adapter = this.Adapter as ListBoxAdapter;

            this.SelectedItemPosition = position;
            this.SelectedItemId = id;
            this.SelectedView = view;

            if (adapter == null)
            {
                return;
            }

            var item = adapter[position];
            AdapterView.ItemSelectedEventArgs ea = null;
            // The leading empty item at position 0 clears the text and is reported as no selection
            // (-1, -1).
            if (adapter.WithEmptyItem && position == 0)
            {
                this.Text = "";
                ea = new AdapterView.ItemSelectedEventArgs(null, null, -1, -1);
            }
            else
            {
                // Without this guard, the change handler would clear the text just assigned.
                notClearText = true;
                this.Text = item == null ? "" : item.ToString();
                notClearText = false;
                ea = new AdapterView.ItemSelectedEventArgs(null, view, position, id);
            }
            var isel = this.ItemSelectedEx;
            if (isel != null)
            {
                Post(() => isel(this, ea));
            }
        }

        /// <summary>
        /// The position is stored even when there is no ListBoxAdapter. A negative index clears the
        /// text after the adapter's SelectedIndex has been updated.
        /// </summary>
        public void SetSelectedIndex(int index)
        {
            this.SelectedItemPosition = index;
            var adapter = this.Adapter as ListBoxAdapter;

            if (adapter == null)
            {
                return;
            }

            adapter.SelectedIndex = index;

            if (index < 0)
            {
                Text = "";
                return;
            }

            var item = adapter[index];
            notClearText = true;
            Text = item == null ? "" : item.ToString();
            notClearText = false;
        }
    }
}
