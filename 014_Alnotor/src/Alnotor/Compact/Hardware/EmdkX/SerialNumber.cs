/*
 * Gets the device serial number through the device identifiers wrapper and turns its callback into
 * a string result. On API level 28 and below, or on error or timeout, it returns the placeholder
 * "#DEFAULTSERIALNEEDED#".
 */
using Android.Content;
using Com.Zebra.Deviceidentifierswrapper;
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace Alnotor.Compact.Hardware.EmdkX
{
    internal static class SerialNumber
    {
        public async static Task<string> GetSerialNumber(Context context, int timeout=5000)
        {
            // No wrapper call is made on these versions; the placeholder comes back at once.
            if ((int)Android.OS.Build.VERSION.SdkInt <= 28)
            {
                return await Task.FromResult("#DEFAULTSERIALNEEDED#");
            }

            var tcs = new TaskCompletionSource<string>();
            var task = tcs.Task;
            // OnSuccess and OnError of the callback complete or fault the TaskCompletionSource
            // that the code below waits on.
            var callback = new Callback(tcs.SetResult, tcs.SetException);
            try
            {
                DIHelper.GetSerialNumber(context, callback);
                Log.Write("Begin awaiting 'GetSerialNumber' task.", Log.LogType.Trace);
                // Blocks the calling thread for up to timeout milliseconds, 5000 by default. If
                // the callback faults the task, Wait throws, and the catch below logs it. A
                // timeout falls through to the placeholder.
                if (task.Wait(timeout)) return task.Result;
            }
            catch (System.Exception ex)
            {
                Log.Write("Error in getting the serial number of the device", ex, Log.LogType.Trace);
            }
            return await Task.FromResult("#DEFAULTSERIALNEEDED#");
        }

        /// <summary>
        /// Bridges the Java callback interface to the two delegates; debug status messages are only
        /// logged.
        /// </summary>
        private class Callback : Java.Lang.Object, IDIResultCallbacks
        {
            private readonly Action<string> success;
            private readonly Action<Exception> error;

            public Callback(Action<string> successCallback, Action<Exception> errorCallback)
            {
                this.success = successCallback;
                this.error = errorCallback;
            }

            public void OnDebugStatus(string p0)
            {
                Log.Write("SerialNumber - debug message: " + p0, Log.LogType.Trace);
            }

            public void OnError(string p0)
            {
                Log.Write("SerialNumber failed obtaining serial number with following error: " + p0, Log.LogType.Error);
                error(new Exception(p0));
            }

            public void OnSuccess(string p0)
            {
                Log.Write("SerialNumber successfully obtained serial number: '" + p0 + "'.", Log.LogType.Debug);
                success(p0);
            }
        }
    }
}
