/*
 * Dropdown list adapter that records the last key pressed and the time of the last touch-down,
 * through a DropDownKeyListenerEx that GetView attaches to the parent. IsSelectionWas uses these
 * to tell a confirmed closing (Enter, or a touch within 800 ms) from one with no choice. GetView
 * also gives every item equal horizontal padding.
 */
using System;
using Android.Views;

using Android.Widget;
using Alnotor.Parsing;
namespace Alnotor.CompactForms
{
	public class ListBoxFixedItemCountMeasure : ListBoxAdapter
	{
		int _fixedMeasureItemCount;
		bool _inDropDownState;
		DropDownKeyListenerEx _listener;
        /// <summary>
        /// Window in milliseconds after a touch-down during which the closing counts as a
        /// selection.
        /// </summary>
        private const int TOUCH_EVENT_CONFIRM_DOWN_TIMEOUT = 800;
        private Keycode _lastKey = Keycode.Unknown;
        private DateTime _lastTouchDownEvent = DateTime.MinValue;

        public ListBoxFixedItemCountMeasure(ListBox.ListItemCollection items) : base(items) 
		{
			_listener = new DropDownKeyListenerEx(this);
		}

		public int FixedMeasureItemCount
		{
			get
			{
				return _fixedMeasureItemCount;
			}
			set
			{
				_fixedMeasureItemCount = value;
			}
		}

		public bool InDropDownState
		{
			get
			{
				return _inDropDownState;
			}
			set
			{
				_inDropDownState = value;
			}
		}

        public bool DispatchKeyInternal(KeyEvent ke)
        {
            if (ke.Action == KeyEventActions.Down)
            {
                // Only key-down actions update the last key.
                _lastKey = ke.KeyCode;
            }
            return true;
        }

        public bool DispatchTouchInternal(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                // Only touch-down actions update the timestamp.
                _lastTouchDownEvent = DateTime.Now;
            }
            return false;
        }

        public void ResetLastKey()
        {
            _lastKey = Keycode.Unknown;
            _lastTouchDownEvent = DateTime.MinValue;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (parent != null)
            {
                parent.SetOnKeyListener(_listener);
                parent.SetOnTouchListener(_listener);
            }

            // With an empty item, position 0 is the empty item and position 3 maps to Items[2];
            // without one, positions map directly.
            var item = WithEmptyItem ? (position == 0 ? this.EmptyListItem : this.Items[position - 1]) : (this.Items[position]);
            // 3 dip doubled on each side: at density 2 that is 6 px, so padding of 12 px left and
            // right.
            int mar = (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 3, FormStack.OwnerForm.Resources.DisplayMetrics);
            item.DirectPaddingLeft = mar * 2;
            item.DirectPaddingRight = mar * 2;

            return base.GetView(position, convertView, parent);
        }

        public bool IsSelectionWas
        {
            get
            {
                // MinValue means no touch since the last reset. A touch-down 500 ms ago counts as
                // a selection, while one 900 ms ago does not unless the last key was Enter.
                var spentTime = (DateTime.Now - _lastTouchDownEvent).TotalMilliseconds;
                if (_lastKey == Keycode.Enter || (_lastTouchDownEvent != DateTime.MinValue && spentTime <= TOUCH_EVENT_CONFIRM_DOWN_TIMEOUT))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
	}
}
