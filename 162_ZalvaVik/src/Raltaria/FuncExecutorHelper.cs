/*
 * Runs actions on the Android main looper thread, either inline when already on it or posted
 * through a Handler, and can block the caller until the action has finished.
 */
using System;
using System.Threading;
using Alnotor;

namespace ZalvaVik.Raltaria
{
    public static class FuncExecutorHelper
    {
        /// <summary>
        /// Tries the action on the current thread first; only if it throws is the action run again
        /// on the main looper with the same timeout, so any side effects before the throw may
        /// happen twice.
        /// </summary>
        public static bool Execute(Action action, int timeout = 0)
        {
            try
            {
                action();
                return true;
            }
            catch(Exception ex)
            {
                Log.Write("Looper walkaround", ex, Log.LogType.Verbose);
                return ExecuteInMainLooper(action, timeout);
            }
        }

        /// <summary>
        /// A timeout of 0 returns true at once without waiting, -1 blocks until the action ends,
        /// and a positive value waits that many milliseconds and returns false if time runs out.
        /// Exceptions from the action are logged and never passed back, and they still release the
        /// wait.
        /// </summary>
        public static bool ExecuteInMainLooper(Action action, int timeout = 0)
        {
            ManualResetEvent mre = (timeout != 0) ? new ManualResetEvent(false) : null;
            try
            {
                ExecuteActionInMainThread(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        Log.Write("Failed to call function in main looper thread", ex, Log.LogType.Error);
                    }
                    if (mre != null) mre.Set();
                });

                if (timeout == -1)
                    return mre.WaitOne();
                else if (timeout > 0)
                    return mre.WaitOne(timeout);
                else return true;
            }
            finally
            {
                // When the wait times out, the event is left undisposed because the posted action
                // may still call Set on it later.
                if (mre != null && mre.WaitOne(0)) mre.Dispose();
            }
        }

        private static void ExecuteActionInMainThread(Action action)
        {
            if (Android.OS.Looper.MyLooper() != Android.OS.Looper.MainLooper)
            {
                using (Android.OS.Handler h = new Android.OS.Handler(Android.OS.Looper.MainLooper))
                {
                    h.Post(() => action());
                }
            }
            else
                action();
        }
    }
}
