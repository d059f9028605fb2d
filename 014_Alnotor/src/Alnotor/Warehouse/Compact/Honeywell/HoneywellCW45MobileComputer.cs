/*
 * Describes a Honeywell device without a keyboard that uses the CT40 scanner, and provides a
 * static helper that reads the device serial number. The helper first asks the Honeywell OS SDK
 * DeviceManager. If that path throws, it logs the error and asks again through a broadcast intent
 * whose reply carries the serial. The synchronous methods block for at most 5000 ms per path and
 * return an empty string on timeout. The asynchronous methods hand back the task without any
 * timeout.
 */
using Android.Content;
using Android.Content.PM;
using static Android.Views.View;
using Android.Views;
using Alnotor.Barcoding;
using System;
using Alnotor.Log;
using Alnotor.Honeywell.BindingLib;
using Com.Honeywell.Osservice.Sdk;
using MelleVia;
using Alnotor.Compact.Compact.Honeywell.Rfid;
using System.Threading.Tasks;
using Android.OS;
using Android.App;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Honeywell.Attributes;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellCW45MobileComputer : HoneywellDataCollectionMobileComputer
    {
        private readonly BarcodeScanner _scanner;

        public HoneywellCW45MobileComputer(Context context) : base(context, false)
        {
            _scanner = new HoneywellCT40Scanner(context);
        }

        public override BarcodeScanner Scanner => _scanner;
    }

    /// <summary>
    /// Each public method tries the vendor library first and uses the broadcast intent path only
    /// when the vendor path throws.
    /// </summary>
    public static class HoneywellSerialProvider
    {
        /// <summary>
        /// Uses vendor library for getting device serial number.
        /// This method leads to the exception "Java.Lang.RuntimeException: 'This process has attempted to access the restricted Honeywell API.'" if called from background thread.
        /// </summary>
        private static Task<string> GetSerialWithVendorLibInternal(Context context, bool async)
        {
            // The task is completed only by CreateListener, through either OnCreate or OnError.
            var tcs = new TaskCompletionSource<string>();

            DeviceManager.Create(context, new CreateListener(tcs));
            
            // In async mode the caller gets the task itself, which completes only when the
            // listener reports a result or an error.
            if (async)
                return tcs.Task;
            // Blocks for at most 5000 ms and returns an empty string on timeout. If the listener
            // set an exception, Wait throws an AggregateException, and GetSerial catches it and
            // falls back to the intent path.
            if (!tcs.Task.Wait(5000))
                return Task.FromResult("");

            return Task.FromResult(tcs.Task.Result);
        }

        /// <summary>
        /// Uses intent for getting device serial number
        /// </summary>
        private static Task<string> GetSerialWithIntentInternal(Context context, bool async)
        {
            TaskCompletionSource<string> tcs = new TaskCompletionSource<string>();
            
            var filter = new IntentFilter("com.honeywell.ezservice.SERIAL_NUMBER");
            // The receiver runs on its own HandlerThread rather than the main looper. This lets
            // the reply arrive while the synchronous path blocks the calling thread in Wait; a
            // receiver on the same blocked looper could never run.
            var handlerThread = new HandlerThread("SerialReceiver");
            handlerThread.Start();
            // Stops the handler thread once the task completes in any way, including after a
            // synchronous timeout if the reply arrives later.
            tcs.Task.ContinueWith(t => handlerThread.QuitSafely());
            context.RegisterReceiver(new BroadcastReceiver(tcs), filter, null, new Handler(handlerThread.Looper));
            
            var intent = new Intent("com.honeywell.ezservice.GET_SERIAL_NUMBER");
            // Asks for the serial; the reply comes back as the SERIAL_NUMBER action registered
            // above.
            context.SendBroadcast(intent);
            if (async)
                return tcs.Task;
            // Same 5000 ms limit as the vendor path, and an empty string on timeout.
            if (tcs.Task.Wait(5000))
            {
                return Task.FromResult(tcs.Task.Result);
            }
            else
                return Task.FromResult("");
        }

        private static Task<string> GetSerialWithVendorLibAsync(Context context)
        {
            return GetSerialWithVendorLibInternal(context, true);
        }

        private static Task<string> GetSerialWithIntentAsync(Context context)
        {
            return GetSerialWithIntentInternal(context, true);
        }

        private static string GetSerialWithVendorLib(Context context)
        {
            return GetSerialWithVendorLibInternal(context, false).Result;
        }

        private static string GetSerialWithIntent(Context context)
        {
            return GetSerialWithIntentInternal(context, false).Result;
        }

        /// <summary>
        /// An empty string from a vendor-path timeout is returned as it is; only an exception leads
        /// to the intent path.
        /// </summary>
        public static string GetSerial(Context context)
        {
            try
            {
                return GetSerialWithVendorLib(context);
            }
            catch (Exception e)
            {
                Log.Write(e);
                return GetSerialWithIntent(context);
            }
        }

        /// <summary>
        /// Awaiting the faulted task rethrows its exception, which sends control to the intent
        /// fallback.
        /// </summary>
        public static async Task<string> GetSerialAsync(Context context)
        {
            try
            {
                return await GetSerialWithVendorLibAsync(context);
            }
            catch (Exception e)
            {
                Log.Write(e);
                return await GetSerialWithIntentAsync(context);
            }
        }

        /// <summary>
        /// Bridges the SDK callback to the task: it completes the task with the serial on success
        /// and faults it on error.
        /// </summary>
        private class CreateListener : Java.Lang.Object, ICreateListener
        {
            private readonly TaskCompletionSource<string> completionSource;

            public CreateListener(TaskCompletionSource<string> completionSource)
            {
                this.completionSource = completionSource;
            }

            public void OnCreate(Java.Lang.Object p0)
            {
                try
                {
                    // If the cast or the SerialNumber read throws, the exception faults the task
                    // instead of escaping into the SDK callback.
                    var honeywellDeviceManager = (DeviceManager)p0;
                    completionSource.SetResult(honeywellDeviceManager.SerialNumber);
                }
                catch (Exception e)
                {
                    completionSource.SetException(e);
                }
            }

            public void OnError(string p0)
            {
                Log.Write("Honeywell OS SDK error when creating DeviceManager: " + p0, LogType.Warning);
                Log.LogCatDiag(p0);
                // Faulting the task makes the synchronous path throw from Wait and the async path
                // throw on await, and both then fall back to the intent path.
                completionSource.SetException(new Exception(p0));
            }
        }

        /// <summary>
        /// Completes the task with the "sn" extra of the first matching broadcast.
        /// </summary>
        private class BroadcastReceiver : Android.Content.BroadcastReceiver
        {
            TaskCompletionSource<string> tcs;
            public BroadcastReceiver(TaskCompletionSource<string> tcs)
            {
                this.tcs = tcs;
            }
            public override void OnReceive(Context context, Intent intent)
            {
                if (intent.Action.Equals("com.honeywell.ezservice.SERIAL_NUMBER"))
                {
                    var Sn = intent.GetStringExtra("sn");
                    // TrySetResult ignores any later broadcasts once the task is complete. A
                    // missing extra yields null, which GetModelAndCode treats like an empty
                    // serial.
                    tcs.TrySetResult(Sn);
                }
            }
        }
    }
}
