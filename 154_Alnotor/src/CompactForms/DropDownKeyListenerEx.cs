/*
 * Forwards every key and touch event it receives to the owning ListBoxFixedItemCountMeasure, and
 * returns false from both so the view still runs its normal handling.
 */
using Android.Views;
using Android.Views.InputMethods;
using System;

namespace Alnotor.CompactForms
{
    public class DropDownKeyListenerEx: Java.Lang.Object, View.IOnKeyListener, View.IOnTouchListener
    {
        private ListBoxFixedItemCountMeasure _parent;

        public DropDownKeyListenerEx(ListBoxFixedItemCountMeasure parent)
        {
            _parent = parent;
        }

        public bool OnKey(View v, [Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            _parent.DispatchKeyInternal(e);
            return false;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            _parent.DispatchTouchInternal(e);
            return false;
        }
    }
}
