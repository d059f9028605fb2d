using System;
using System.Threading;
using Android.OS;
using Android.Views;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Hides and restores the system bars in kiosk mode. All state is static and shared by every
    /// activity, and changes are made under lockobjSystemUI.
    /// </summary>
    public static class SystemUIHelper
    {

        /// <summary>
        /// -1 means no saved visibility flags to restore. RestoreSystemUI only writes flags back
        /// when this is not -1.
        /// </summary>
        internal static int oldFlagsSustemUI = -1;
        internal static int flags = -1;

        private static bool immersiveModeEnable;
        private static object lockobjSystemUI = new object();
        private static bool noSystemUI = false;
        private static Android.App.Activity currentActivity = null;
        private static bool restored = false;
        public static bool IsHidden { get; private set; }

        /// <summary>
        /// Applies hiding again to the last activity without overwriting the saved original flags.
        /// </summary>
        internal static void ReHideSystemUI()
        {
            if (IsHidden)
                HideSystemUI(currentActivity, false);
        }

        /// <summary>
        /// Скрывает системный UI (в киоск-моде)
        /// </summary>
        public static void HideSystemUI(Android.App.Activity activity, bool saveOld = true)
        {
            // The visibility handler calls this method again while already holding the lock. This
            // works because C# locks are reentrant on the same thread.
            lock (lockobjSystemUI)
            {
                // Runs only on API 19 or later, in kiosk mode, and when the bars are not already
                // marked hidden. noSystemUI acts as the "already hidden" guard.
                if (!noSystemUI && activity != null && (int)Build.VERSION.SdkInt >= 19 && FormOptions.Kiosk)
                {
                    currentActivity = activity;
                    try
                    {
                        var window = activity.Window;
                        // Removing before adding ensures the handler is attached exactly once,
                        // however many times the bars are hidden.
                        window.DecorView.SystemUiVisibilityChange -= DecorView_SystemUiVisibilityChange;
                        window.DecorView.SystemUiVisibilityChange += DecorView_SystemUiVisibilityChange;

                        flags = (int)window.DecorView.SystemUiVisibility;
                        // With saveOld false, the first saved flags are kept, so RestoreSystemUI
                        // returns to the state before the first hide.
                        if (saveOld)
                        {
                            oldFlagsSustemUI = (int)flags;
                        }
                        // The default is sticky immersive. Swiping then shows the bars only
                        // briefly and does not clear the flags.
                        flags = (int)((int)SystemUiFlags.ImmersiveSticky | (int)SystemUiFlags.HideNavigation | (int)SystemUiFlags.Fullscreen);
                        if (FormOptions.Kiosk)
                        {
                            // Plain immersive mode clears the hide flags on the first swipe.
                            // DecorView_SystemUiVisibilityChange then reapplies them.
                            if (immersiveModeEnable)
                            {
                                // Immersive
                                flags = (int)((int)SystemUiFlags.HideNavigation |
                                              (int)SystemUiFlags.Immersive | (int)SystemUiFlags.Fullscreen);
                            }

                            // The layout flags keep the content laid out as if the bars were
                            // hidden, so rows do not jump when the bars reappear.
                            flags |= (int)((int)SystemUiFlags.LayoutStable |
                                     (int)SystemUiFlags.LayoutHideNavigation |
                                     (int)SystemUiFlags.LayoutFullscreen);
                        }

                        // State is marked hidden before the flags are applied, which may happen
                        // later on the UI thread.
                        IsHidden = true;
                        noSystemUI = true;

                        // Decor view flags must be set on the UI thread. Failures there are
                        // swallowed, so IsHidden can stay true even if hiding did not take effect.
                        InvokeIfNeeded(activity, () =>
                        {
                            try
                            {
                                window.DecorView.SystemUiVisibility = (StatusBarVisibility) flags;
                                window.AddFlags(WindowManagerFlags.TranslucentStatus | WindowManagerFlags.TranslucentNavigation);
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for one specific manufacturer and model pair. Every other device is
        /// allowed.
        /// </summary>
        public static bool isImmersiveModeAllowed()
        {
            var manufacturer = Build.Manufacturer;
            var Model = Build.Model;

            if (manufacturer == "rockchip" && Model == "rk3566_r")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Возвращает видимость системного UI
        /// </summary>
        public static void RestoreSystemUI()
        {
            lock (lockobjSystemUI)
            {
                // Does nothing unless a hide is in effect. The work runs through FormStack.Invoke
                // with true as its last argument.
                if (noSystemUI && (int)Build.VERSION.SdkInt >= 19)
                {
                    FormStack.Invoke(new ThreadStart(delegate
                    {
                        var window = currentActivity.Window;
                        window.DecorView.SystemUiVisibilityChange -= DecorView_SystemUiVisibilityChange;
                        flags = -1;
                        IsHidden = false;
                        // Without saved flags, only the state is reset. The window is left as it
                        // is and currentActivity is kept.
                        if (oldFlagsSustemUI != -1)
                        {
                            currentActivity = null;
                            window.DecorView.SystemUiVisibility = (StatusBarVisibility)oldFlagsSustemUI;
                            window.ClearFlags(WindowManagerFlags.TranslucentStatus | WindowManagerFlags.TranslucentNavigation);
                            oldFlagsSustemUI = -1;
                        }
                        // restored tells the pending delayed re-hide in the visibility handler to
                        // skip once.
                        restored = true;
                        noSystemUI = false;
                    }), true);
                }
            }
        }

        /// <summary>
        /// Chooses between immersive and sticky mode for later hides only. It does not change the
        /// bars that are currently shown.
        /// </summary>
        public static void ChangeFlagForImmersiveMode(bool toogle)
        {
            immersiveModeEnable = toogle;
        }

        private static void InvokeIfNeeded(Android.App.Activity activity, Action action)
        {
            // Runs the action directly on the main thread and logs any failure. Otherwise it posts
            // the action to the activity's UI thread.
            if (Java.Lang.Thread.CurrentThread() == Looper.MainLooper.Thread)
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Log.Write("InvokeIfNeeded", ex);
                }
            }
            else
            {
                activity.RunOnUiThread(action);
            }
        }

        /// <summary>
        /// Runs when the system changes bar visibility. In kiosk mode it hides the bars again at
        /// once.
        /// </summary>
        private static void DecorView_SystemUiVisibilityChange(object sender, Android.Views.View.SystemUiVisibilityChangeEventArgs e)
        {
            lock (lockobjSystemUI)
            {
                try
                {
                    if (e.Visibility == StatusBarVisibility.Visible)
                    {
                        if (FormOptions.Kiosk)
                        {
                            // noSystemUI is cleared temporarily because it would otherwise make
                            // HideSystemUI return without doing anything.
                            noSystemUI = false;
                            HideSystemUI(currentActivity, false);
                            noSystemUI = true;
                        }

                        // залипательный хак
                        new Handler(Looper.MainLooper).PostDelayed(() =>
                        {
                            if (!restored)
                            {
                                noSystemUI = false;
                                HideSystemUI(currentActivity, false);
                                noSystemUI = true;
                            }
                            restored = false;
                        }, 2000);
                    }
                    else
                    {
                        // Any other visibility value is treated as hidden.
                        noSystemUI = true;
                    }
                }
                catch (Exception ex)
                {
                    Log.Write("Error hiding system UI", ex, Log.LogType.Error);
                }
            }
        }
    }
}
