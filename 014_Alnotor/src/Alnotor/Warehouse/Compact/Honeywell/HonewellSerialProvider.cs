/*
 * Reads the device serial number, first through the vendor OS SDK and, if that throws, through a
 * broadcast request answered by a system service. Each path creates a TaskCompletionSource that a
 * nested callback completes. The SDK listener completes it with the result of a reflective
 * getSerialNumber call or with an exception. The receiver completes it with the "sn" extra of the
 * reply. The internal methods either hand back the pending task or wait up to 5000 ms for it.
 * GetSerial and GetSerialAsync switch to the broadcast path only when the SDK path throws.
 */
using System;
using System.Threading.Tasks;

using Android.Content;
using Android.OS;

using Alnotor;

using Com.Honeywell.Osservice.Sdk;

using AJObject = Java.Lang.Object;

namespace Alnotor.Warehouse.Compact.Honeywell
{
	public static class HonewellSerialProvider
	{
		/// <summary>
		/// Bridges the SDK's create callbacks to the task that GetSerialWithVendorLibInternal
		/// returns or waits on.
		/// </summary>
		private class CreateListener : AJObject, ICreateListener
		{
			readonly TaskCompletionSource<string> completionSource;

			public CreateListener(TaskCompletionSource<string> completionSource)
			{
				this.completionSource = completionSource;
			}

			public void OnCreate(AJObject p0)
			{
				try
				{
					// The serial is read by invoking DeviceManager's getSerialNumber through
					// reflection on the object the SDK passes in. Any failure here, including a
					// failed cast, faults the task instead of escaping the callback.
					var m = Java.Lang.Class.FromType(typeof(DeviceManager)).GetMethod("getSerialNumber");
					var result = (string) m.Invoke(p0);
					completionSource.SetResult(result);
				}
				catch (Exception ex)
				{
					completionSource.SetException(ex);
				}
			}

			public void OnError(string p0)
			{
				Log.Write("Honeywell OS SDK error when creating DeviceManager: " + p0);
				Log.LogCatDiag(p0, "ZALVAVIK");
				completionSource.SetException(new Exception(p0));
			}
		}

		private class BroadcastReceiver : global::Android.Content.BroadcastReceiver
		{
			private TaskCompletionSource<string> tcs;

			public BroadcastReceiver(TaskCompletionSource<string> tcs)
			{
				this.tcs = tcs;
			}

			public override void OnReceive(Context context, Intent intent)
			{
				if (intent.Action.Equals("com.honeywell.ezservice.SERIAL_NUMBER"))
				{
					string sn = intent.GetStringExtra("sn");
					// TrySetResult lets later matching broadcasts pass without throwing once the
					// first reply has set the result.
					tcs.TrySetResult(sn);
				}
			}
		}

		private static Task<string> GetSerialWithVendorLibInternal(Context context, bool async)
		{
			TaskCompletionSource<string> tcs = new TaskCompletionSource<string>();

			DeviceManager.Create(context, new CreateListener(tcs));

			if (async)
				return tcs.Task;

			// Blocks the caller until the listener completes the source, at most 5000 ms, after which
			// "" is returned; a failure surfaces here as an AggregateException, which GetSerial
			// catches to fall back to the broadcast.
			if (!tcs.Task.Wait(5000))
				return Task.FromResult("");
			return Task.FromResult(tcs.Task.Result);
		}

		private static Task<string> GetSerialWithIntentInternal(Context context, bool async)
		{
			TaskCompletionSource<string> tcs = new TaskCompletionSource<string>();

			var filter = new IntentFilter();
			filter.AddAction("com.honeywell.ezservice.SERIAL_NUMBER");
			// The receiver is registered before the request is sent, so a reply cannot arrive
			// while nothing is listening for it.
			context.RegisterReceiver(new BroadcastReceiver(tcs), filter, null, null);

			Intent intent = new Intent("com.honeywell.ezservice.GET_SERIAL_NUMBER");
			context.SendBroadcast(intent);

			if (async)
				return tcs.Task;

			// The receiver runs on the main thread, so a caller on it gets no reply: after 5000 ms
			// "" is returned.
			if (!tcs.Task.Wait(5000))
				return Task.FromResult("");
			return Task.FromResult(tcs.Task.Result);
		}

		private static Task<string> GetSerialWithVendorLibAsync(Context context)
		{
			return GetSerialWithVendorLibInternal(context, async: true);
		}

		private static Task<string> GetSerialWithIntentAsync(Context context)
		{
			return GetSerialWithIntentInternal(context, async: true);
		}

		private static string GetSerialWithVendorLib(Context context)
		{
			return GetSerialWithVendorLibInternal(context, async: false).Result;
		}

		private static string GetSerialWithIntent(Context context)
		{
			return GetSerialWithIntentInternal(context, async: false).Result;
		}

		public static string GetSerial(Context context)
		{
			try
			{
				// A timed-out SDK call returns "" here and is not retried through the broadcast.
				return GetSerialWithVendorLib(context);
			}
			catch (Exception)
			{
				return GetSerialWithIntent(context);
			}
		}
		public static async Task<string> GetSerialAsync(Context context)
		{
			try
			{
				// Awaiting rethrows the listener's exception, which sends control to the broadcast
				// request; no timeout applies on this path.
				return await GetSerialWithVendorLibAsync(context);
			}
			catch (Exception)
			{
				return await GetSerialWithIntentAsync(context);
			}
		}
	}
}
