using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The Android forms' stack of screens (the Android version of the shared FormStack, written from its Android
    /// callers): the screens are FormControls, views shown one over the other in the owner activity (OwnerForm, the
    /// MainActivity); Invoke runs work on the activity's UI thread.
    /// </summary>
    public static class FormStack
    {
        private static readonly List<FormControl> stack = new List<FormControl>();

        /// <summary>The activity the forms are shown in and work is marshalled to.</summary>
        public static MainActivity OwnerForm { get; set; }

        /// <summary>The form on top of the stack, or null.</summary>
        public static FormControl Current
        {
            get
            {
                lock (stack)
                    return stack.Count > 0 ? stack[stack.Count - 1] : null;
            }
        }

        /// <summary>Puts the form on top and shows it in the owner activity.</summary>
        public static void Show(FormControl form)
        {
            lock (stack)
            {
                stack.Remove(form);
                stack.Add(form);
            }
            InvokeIfNeeded(() => OwnerForm?.SetView(form));
        }

        /// <summary>Takes the form off the stack; the one below it is shown again.</summary>
        public static void Close(FormControl form)
        {
            lock (stack)
                stack.Remove(form);
            InvokeIfNeeded(() => OwnerForm?.RemoveView(form));
        }

        /// <summary>Shows the form on top again (after the visible view was taken out of the activity).</summary>
        public static void RestoreLast()
        {
            FormControl current = Current;
            if (current != null)
                OwnerForm?.RestoreView(current);
        }

        /// <summary>Redraws the stack's forms once the activity's view runs its posted work.</summary>
        public static void DefferedInvalidateAllViews()
        {
            OwnerForm?.MainView?.Post(() =>
            {
                lock (stack)
                    foreach (FormControl form in stack)
                        form.Invalidate();
            });
        }

        public static void InvokeIfNeeded(Action method)
        {
            InvokeIfNeeded(new ThreadStart(method), true);
        }

        /// <summary>Runs the method on the activity's UI thread (at once without an activity); wait: until it ran.</summary>
        public static void InvokeIfNeeded(ThreadStart method, bool wait)
        {
            Activity owner = OwnerForm;
            if (owner == null)
            {
                method();
                return;
            }
            if (!wait)
            {
                owner.RunOnUiThread(() => method());
                return;
            }
            using (var done = new ManualResetEvent(false))
            {
                owner.RunOnUiThread(() =>
                {
                    try { method(); }
                    finally { done.Set(); }
                });
                done.WaitOne();
            }
        }

        public static void Invoke(ThreadStart method, bool wait = true)
        {
            InvokeIfNeeded(method, wait);
        }
    }
}
