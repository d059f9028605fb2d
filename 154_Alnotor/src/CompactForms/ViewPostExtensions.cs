/*
 * Extension methods that queue an action on a View's message queue, either at once or after a
 * delay. Each call checks that the view is alive when it queues the action and again when the
 * action runs, where alive means non-null with a non-zero Java handle. A null action or a dead
 * view means nothing is queued. ObjectDisposedException is ignored without logging, and any other
 * exception is logged with a tag naming the step. No exception leaves these methods or the queued
 * callback.
 */
using Android.Runtime;
using Android.Views;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Alnotor.CompactForms
{
    public static class ViewPostExtensions
    {
        private const string LogTag = "ViewPostExtensions";

        public static void SafePost(this View view, Action action)
        {
            if (action is null)
                return;

            if (!IsAlive(view))
                return;

            try
            {
                // The action is wrapped so the liveness check runs again when the message loop
                // executes it, not only when it is queued.
                view.Post(new Action(() =>
                {
                    Invoke(view, action);
                }));
            }
            catch (ObjectDisposedException)
            {
                // The owner disposed Android view and Mono wrapper before the message loop executed the callback.
            }
            catch (Exception ex)
            {
                Log.Write($"{LogTag}.SafePost.enqueue", ex);
            }
        }

        public static void SafePostDelayed(this View view, Action action, long delayMillis)
        {
            if (action is null)
                return;

            if (!IsAlive(view))
                return;

            try
            {
                // Same as SafePost, except the message loop waits delayMillis before running the
                // wrapped action.
                view.PostDelayed(new Action(() =>
                {
                    Invoke(view, action);
                }), delayMillis);
            }
            catch (ObjectDisposedException)
            {
                // The owner disposed Android view and Mono wrapper before the message loop executed the callback.
            }
            catch (Exception ex)
            {
                Log.Write($"{LogTag}.SafePostDelayed.enqueue", ex);
            }
        }

        private static void Invoke(View view, Action action)
        {
            // The view can be disposed between queuing and execution. In that case the action is
            // dropped.
            if (!IsAlive(view))
                return;

            try
            {
                action();
            }
            catch (ObjectDisposedException)
            {
                // The view was destroyed after this action was queued but before Android released the callback.
            }
            catch (Exception ex)
            {
                Log.Write($"{LogTag}.SafePost.invoke", ex);
            }
        }

        /// <summary>
        /// The NotNullWhen attribute lets callers use the view without a null warning after a true
        /// result.
        /// </summary>
        private static bool IsAlive([NotNullWhen(true)] View? view)
        {
            if (view is null)
                return false;

            try
            {
                // A zero handle means no Java peer is attached. A disposed wrapper may throw
                // instead, which also counts as not alive.
                return view.Handle != IntPtr.Zero;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }
    }
}
