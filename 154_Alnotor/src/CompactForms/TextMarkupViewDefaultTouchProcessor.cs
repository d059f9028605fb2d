/*
 * Routes Android touch events both to a text markup's mouse-style event interface and to a handler
 * supplied by the view. One lazily created instance is reached through Instance. ProcessTouchEvent
 * dispatches Down, Up and Move by e.Action. Each handler wraps the touch point in a MouseEventArgs
 * and passes an empty rectangle, but the order differs. Down notifies the markup first, calls the
 * delegate, and returns true whatever the delegate answers. Up calls the delegate before notifying
 * the markup. Move notifies the markup and then returns the delegate's result.
 */
using System;
using Android.Views;

namespace Alnotor.CompactForms
{
    public class TextMarkupViewDefaultTouchProcessor
    {
        public delegate bool ProcessViewTouchEventDelegate(MotionEvent e);

        static TextMarkupViewDefaultTouchProcessor _instance;


        TextMarkupViewDefaultTouchProcessor() { }

        public static TextMarkupViewDefaultTouchProcessor Instance
        {
            get
            {
                if (_instance == null) _instance = new TextMarkupViewDefaultTouchProcessor();
                return _instance;
            }
        }

        /// <summary>
        /// A null return means the action is none of Down, Up or Move, and neither the markup nor
        /// the delegate was invoked.
        /// </summary>
        public bool? ProcessTouchEvent(ITextMarkup textMarkup, ITextMarkupGraphics graphics, MotionEvent e, ProcessViewTouchEventDelegate processViewTouch)
        {
            switch (e.Action)
            {
                case (MotionEventActions.Down):
                    return OnMouseDown(textMarkup, graphics, e, processViewTouch);
                case (MotionEventActions.Up):
                    return OnMouseUp(textMarkup, graphics, e, processViewTouch);
                case (MotionEventActions.Move):
                    return OnMouseMove(textMarkup, graphics, e, processViewTouch);
            }
            return null;
        }

        bool? OnMouseDown(ITextMarkup textMarkup, ITextMarkupGraphics graphics, MotionEvent e, ProcessViewTouchEventDelegate processViewTouch)
        {
            // The delegate is required. A null delegate throws before any markup notification
            // happens.
            if (processViewTouch == null)
                throw new ArgumentNullException("processViewTouch");

            // A null markup, or one without an EventsInterface, is skipped silently, and the
            // delegate still runs.
            if (textMarkup != null)
            {
                if (textMarkup.EventsInterface != null)
                {
                    System.Windows.Forms.MouseEventArgs arg = CreateMouseArgs(e);
                    textMarkup.EventsInterface.OnMouseDown(this, arg, graphics, textMarkup, System.Drawing.Rectangle.Empty);
                }
            }
            // The delegate's result is discarded, so a Down is always reported as handled.
            processViewTouch(e);
            return true;
        }

        bool? OnMouseUp(ITextMarkup textMarkup, ITextMarkupGraphics graphics, MotionEvent e, ProcessViewTouchEventDelegate processViewTouch)
        {
            if (processViewTouch == null)
                throw new ArgumentNullException("processViewTouch");

            // On Up, the view's handler runs before the markup is notified, and its result becomes
            // the return value.
            bool result = processViewTouch(e);

            if (textMarkup != null)
            {
                if (textMarkup.EventsInterface != null)
                {
                    System.Windows.Forms.MouseEventArgs arg = CreateMouseArgs(e);
                    textMarkup.EventsInterface.OnMouseUp(this, arg, graphics, textMarkup, System.Drawing.Rectangle.Empty);
                }
            }
            return result;
        }

        bool? OnMouseMove(ITextMarkup textMarkup, ITextMarkupGraphics graphics, MotionEvent e, ProcessViewTouchEventDelegate processViewTouch)
        {
            if (processViewTouch == null)
                throw new ArgumentNullException("processViewTouch");

            if (textMarkup != null)
            {
                if (textMarkup.EventsInterface != null)
                {
                    System.Windows.Forms.MouseEventArgs arg = CreateMouseArgs(e);
                    textMarkup.EventsInterface.OnMouseMove(this, arg, graphics, textMarkup, System.Drawing.Rectangle.Empty);
                }
            }
            return processViewTouch(e);
        }

        System.Windows.Forms.MouseEventArgs CreateMouseArgs(MotionEvent e)
        {
            // Coordinates are truncated toward zero by the cast, so a touch at 12.7, 30.2 is
            // reported as 12, 30.
            return new System.Windows.Forms.MouseEventArgs() { X = (int)e.GetX(), Y = (int)e.GetY() };
        }
    }
}
