/*
 * Holds a nullable view and a nullable drawable as one immutable pair, both set only through the
 * constructor.
 */
using Android.Graphics.Drawables;
using Android.Views;

namespace Alnotor.CompactForms
{
    internal class HoverBackgroundState
    {
        public HoverBackgroundState(View? view, Drawable? background)
        {
            View = view;
            Background = background;
        }

        public View? View { get; }
        public Drawable? Background { get; }
    }
}
