/*
 * Holds a hovered row's view, its global index, its saved background and a selected flag. Reset
 * restores the empty state: no view, index -1, no background, not selected. The constructor calls
 * Reset so each new instance starts that way.
 */
using Android.Graphics.Drawables;
using Android.Views;

namespace Alnotor.CompactForms
{
    internal class HoverItemView
    {
        public HoverItemView() {
            Reset();
        }

        public void Reset() {
            View = null;

            GlobalIndex = -1;

            NotSelectedBackground = null;

            WasSelected = false;
        }

        public View View { get; set; }
        public int GlobalIndex { get; set; }
        public Drawable NotSelectedBackground { get; set; }
        public bool WasSelected { get; set; }
    }
}
