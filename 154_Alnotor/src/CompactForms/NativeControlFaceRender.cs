/*
 * Draws button faces by stretching the current form style's background drawable for a state over a
 * rectangle. One lazily created instance is shared; the State overload picks one of four style
 * drawables under a type-wide lock, and the string overload first maps a face style name to a
 * State. Nothing is cached here, so each draw asks the style for its drawable again.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using System.Drawing;

namespace Alnotor.CompactForms
{
    public class NativeControlFaceRender
    {
        private static NativeControlFaceRender _render = null;

        private NativeControlFaceRender()
        {
        }

        /// <summary>
        /// Created on first access; the class keeps no per-instance data, so every caller draws the
        /// same way.
        /// </summary>
        public static NativeControlFaceRender Instance
        {
            get
            {
                if (_render == null)
                {
                    _render = new NativeControlFaceRender();
                }

                return _render;
            }
        }

        public void DrawButton(Canvas cnv, Rectangle rect, State state)
        {
            // Serializes all draws through this class, so a drawable's bounds are not changed by
            // another thread between SetBounds and Draw.
            lock (typeof(NativeControlFaceRender))
            {
                // A State value outside the four named ones draws nothing.
                switch (state)
                {
                    case State.Normal:
                        {
                            DrawButtonNormal(cnv, rect);
                            break;
                        }

                    case State.Pushed:
                        {
                            DrawButtonPushed(cnv, rect);
                            break;
                        }

                    case State.Focused:
                        {
                            DrawButtonFocused(cnv, rect);
                            break;
                        }

                    case State.Disabled:
                        {
                            DrawButtonDisabled(cnv, rect);
                            break;
                        }
                }
            }
        }

        public void DrawButton(Canvas cnv, Rectangle rect, string faceStyle)
        {
            // An optional leading @ is dropped, so "@hover" and "hover" mean the same.
            if (faceStyle.StartsWith("@"))
                faceStyle = faceStyle.Substring("@".Length);

            // Names match case-sensitively: hover gives Focused, disabled gives Disabled, active
            // gives Pushed; any other name, known or not, draws Normal.
            State state = State.Normal;
            if (faceStyle == "hover")
                state = State.Focused;
            else if (faceStyle == "disabled")
                state = State.Disabled;
            else if (faceStyle == "active")
                state = State.Pushed;
            DrawButton(cnv, rect, state);
        }

        private void DrawButtonCurrentState(Canvas cnv, Rectangle rect, Drawable d)
        {
            // Rectangle's Right and Bottom are X + Width and Y + Height, giving the left, top,
            // right, bottom edges SetBounds takes.
            d.SetBounds(rect.X, rect.Y, rect.Right, rect.Bottom);
            d.Draw(cnv);
        }

        private void DrawButtonNormal(Canvas cnv, Rectangle rect)
        {
            var d = FormStyle.CurrentStyle.GetButtonBackground();
            DrawButtonCurrentState(cnv, rect, d);
        }

        private void DrawButtonDisabled(Canvas cnv, Rectangle rect)
        {
            var d = FormStyle.CurrentStyle.GetButtonBackgroundDisabled();
            DrawButtonCurrentState(cnv, rect, d);
        }

        private void DrawButtonPushed(Canvas cnv, Rectangle rect)
        {
            var d = FormStyle.CurrentStyle.GetButtonBackgroundPressed();
            DrawButtonCurrentState(cnv, rect, d);
        }

        private void DrawButtonFocused(Canvas cnv, Rectangle rect)
        {
            var d = FormStyle.CurrentStyle.GetButtonBackgroundFocused();
            DrawButtonCurrentState(cnv, rect, d);
        }

        public enum State
        {
            Normal,
            Focused,
            Pushed,
            /// <summary>
            /// Active is an alias of Pushed, so both pick the pressed drawable and compare equal.
            /// </summary>
            Active = Pushed,
            Disabled
        }
    };
}
