using System;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact.Bluetooth
{
	/// <summary>
	/// Centralized helper for turning the Bluetooth adapter on.
	///
	/// On Android 13 (API 33) BluetoothAdapter.Enable() no longer powers Bluetooth on,
	/// so the system dialog is requested with ACTION_REQUEST_ENABLE instead.
	/// </summary>
	internal static class BluetoothEnableHelper
	{
		/// <summary>
		/// Request code for BluetoothAdapter.ACTION_REQUEST_ENABLE.
		/// </summary>
		internal const int REQUEST_ENABLE_BLUETOOTH = 1001;

		/// <summary>
		/// Make sure Bluetooth will be on. The request is started from the owner form
		/// so that the result is delivered to it.
		///
		/// Safe to call when the adapter is already on — returns without doing anything.
		/// </summary>
		internal static void RequestEnableIfNeeded(BluetoothAdapter adapter, int requestCode)
		{
			// A null adapter or one that is already on needs nothing.
			if (adapter == null || adapter.IsEnabled)
				return;

			// Android 12 and earlier — the documented path still works.
			if (Build.VERSION.SdkInt < BuildVersionCodes.Tiramisu)
			{
				adapter.Enable();
				return;
			}

			var intent = new Intent(BluetoothAdapter.ActionRequestEnable);
			try
			{
				// Only one enable request is open at a time; a repeat call while the dialog is
				// showing does nothing.
				if (BluetoothEnableRequestState.TryMarkRequestStarted())
				{
					FormStack.OwnerForm.StartActivityForResult(intent, requestCode);
				}
			}
			catch (Exception ex)
			{
				// The request mark is cleared before the fallback, so a later call can try again.
				BluetoothEnableRequestState.MarkRequestFinished();
				// Fall back to starting the system dialog from the application context.
				Log.Write(ex);
				try
				{
					// Starting an activity from a non-activity context needs NewTask.
					intent.AddFlags(ActivityFlags.NewTask);
					Common.Context.StartActivity(intent);
				}
				catch (Exception ex2)
				{
					Log.Write(ex2);
				}
			}
		}
	}
}
