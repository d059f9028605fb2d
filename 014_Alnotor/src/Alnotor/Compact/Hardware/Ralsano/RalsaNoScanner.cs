/*
 * Drives a scanner that runs as a bound Android service. The constructor binds the service and
 * registers a receiver for decode broadcasts, and the ServiceConnection callbacks set or clear
 * _scannerI under a lock on this. Turning off disables scanning and fully unbinds; turning on
 * rebinds, and _scannerStateOnStart tells the connect callback to enable scanning. Decoded data
 * comes back through the receiver into _processOnScan, while the global scan key starts and stops
 * soft scans. Pause and resume turn the scanner off and on.
 */
extern alias android;
#region Using Directives
using System;

using Android.OS;
using Android.Views;
using Android.Content;
using Android.Media;

using App.Torrador.Barcodetray;

using Alnotor.Barcoding;
using Alnotor.Compact;

using Alnotor.Warehouse.Compact;
using Alnotor.CompactForms;

using Java.IO;
using List = System.Collections.IList;
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Application = Android.App.Application;
using AlertDialog = Android.App.AlertDialog;
using Encoding = System.Text.Encoding;
using AndroidX.Preference;

#endregion

namespace Alnotor.Compact.Hardware.Ralsano
{
    using FormStack = android::Alnotor.CompactForms.FormStack;
	public class RalsaNoScanner : BarcodeScanner
	{
		protected const string FIRST_RUN = "FIRST_RUN";

		/// <summary>
		/// Key code that the global key handlers treat as the scan trigger; other keys pass through
		/// unhandled.
		/// </summary>
		private const Keycode ScanKeyCode = (Keycode)65535;

		protected IBarcodeInterface _scannerI;
		protected readonly ServiceConnection _servConn;
		protected RalsaNoBroadcastReceiver _scannerEvents;
		private Context _ctx;
		private bool _disposed;
		protected bool _serviceInitialized;
		protected bool _scannerStateOnStart;
		/// <summary>
		/// True between ScanStart and ScanStop, so repeated key-downs do not restart a running
		/// scan.
		/// </summary>
		private bool softScanning;
		private bool _turnedOn;

		public RalsaNoScanner(Context ctx)
		{
			this._ctx = ctx;
			this._scannerEvents = new RalsaNoBroadcastReceiver(this);
			this._servConn = new ServiceConnection(this);
			// Starts false, so a connect callback leaves scanning disabled until TurnOnInternal
			// sets it.
			this._scannerStateOnStart = false;
			this._inititalizeInterface();
		}

		public override void Dispose()
		{
			if (_disposed) return;
			this._deinitializeInterface();
			this._disposed = true;
			base.Dispose();
		}

		protected virtual void SetFirstRunSettings()
		{
			var prefManager = PreferenceManager.GetDefaultSharedPreferences(this._ctx);
			var firstRun = prefManager.GetString(FIRST_RUN, string.Empty);

			// The stored value is empty on first run, so anything other than "False" applies the
			// defaults once and then stores "False".
			if (firstRun != bool.FalseString)
			{
				this.SetDefaultScannerSettings();
				prefManager.Edit()?.PutString(FIRST_RUN, bool.FalseString).Commit();
			}
		}

		private void SetDefaultScannerSettings()
		{
			this._scannerI.SetSoundVolume(10);
			this._scannerI.SetScanSuccessNoti(1);
			this._scannerI.SetScanFailNoti(1);
		}

		/// <remarks>
		///   Service connected notification and processing
		/// </remarks>
		///
		/// <param name="name">
		///   Name of the component.
		/// </param>
		/// <param name="service">
		///   Service.
		/// </param>
		internal void _onServiceConnected(ComponentName name, IBinder service)
		{
			try
			{
				// Uses the same monitor as the disconnect callback and the turn on/off methods, so
				// _scannerI is not swapped while another of them uses it.
				lock (this)
				{
					this._scannerI = IBarcodeInterfaceStub.AsInterface(service);
					this._scannerI.SetRecvType(0);
					this._scannerI.SetScanEnable(this._scannerStateOnStart);
					this.SetFirstRunSettings();

					// When the service connects with no pending turn-on, TurnOff is called so the
					// scanner's own state matches the disabled service.
					if (!this._scannerStateOnStart)
					{
						this.TurnOff();
					}
				}
			}
			catch (Exception exception)
			{
				// A failure is logged and swallowed; if it comes after the assignment, _scannerI
				// stays set without the remaining setup.
				Log.Write(exception);
			}
		}

		/// <remarks>
		///   Service disconnected notification and processing
		/// </remarks>
		///
		/// <param name="name">
		///   Name of the component.
		/// </param>
		internal void _OnServiceDisconnected(ComponentName name)
		{
			lock (this)
			{
				this._scannerI = null;
			}
		}

		/// <remarks>
		///   Deinitializes the interface.
		/// </remarks>
		private void _deinitializeInterface()
		{
			// Skipping when not bound avoids unregistering a receiver that is not registered,
			// which Android rejects.
			if (!this._serviceInitialized)
			{
				return;
			}

			this._ctx.UnregisterReceiver(this._scannerEvents);
			this._ctx.UnbindService(this._servConn);
			this._serviceInitialized = false;
		}

		private void _inititalizeInterface()
		{
			try
			{
				// Already bound: binding again would also register the receiver a second time.
				if (this._serviceInitialized)
				{
					return;
				}

				var anIntent = new Intent("app.dsic.barcodetray.IBarcodeInterface");
				anIntent.SetAction("app.dsic.barcodetray.IBarcodeInterface");
				anIntent.SetPackage("app.dsic.barcodetray");
				// AutoCreate starts the service if needed; _scannerI stays null until the connect
				// callback arrives.
				this._ctx.BindService(anIntent, this._servConn, Bind.AutoCreate);

				var scannerFilter = new IntentFilter();
				scannerFilter.AddAction("app.dsic.barcodetray.BARCODE_BR_DECODING_DATA");
				this._ctx.RegisterReceiver(this._scannerEvents, scannerFilter);
				// Set only after both steps succeed; if either throws, the flag stays false.
				this._serviceInitialized = true;
			}
			catch (Exception exception)
			{
				Log.Write(LR.GetLog("DS5AX _inititalizeInterface() failed"), exception);
			}
		}

		/// <summary> Executes after scanning </summary>
		internal virtual void _processOnScan(int barcodeType, string barcodeData)
		{
			// Data that arrives while the scanner is off is dropped.
			if (!this.IsTurnedOn)
			{
				return;
			}

			this.TurnOffAfterSuccessScan();

			this.OnScan(barcodeData, this.Barcode2BarcodeType(barcodeType));
		}

		/// <summary>
		/// Maps the service's symbology code to BarcodeType: codes 15 and 188 both give 25, 3 gives
		/// 26, and any other code, say 11, gives -1.
		/// </summary>
		private BarcodeType Barcode2BarcodeType(int value)
		{
			switch (value)
			{
				case 15:
				case 188:
					return (BarcodeType)25;
				case 3:
					return (BarcodeType)26;

				default: return (BarcodeType)(-1);
			}
		}

		protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
		{
			if (!this.IsTurnedOn)
			{
				return;
			}

			// A key-down while a soft scan runs stops it; the auto-repeated key-downs of a held key
			// do not.
			if (e.KeyCode == ScanKeyCode)
			{
				// A null event counts as a fresh press.
				if (this.softScanning && (e.Event == null || e.Event.RepeatCount == 0))
				{
					this.StopSoftScan();
				}
				else
				{
					this.StartSoftScan();
				}

				e.Handled = true;
			}
		}

		protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
		{
			if (!this.IsTurnedOn)
			{
				return;
			}

			if (e.KeyCode == ScanKeyCode)
			{
				// StopSoftScan does nothing if no soft scan is running, so a key-up with no scan
				// started is harmless.
				this.StopSoftScan();
				e.Handled = true;
			}
		}

		private void StartSoftScan()
		{
			// Without a connected service, the key press is still marked handled but nothing
			// starts.
			if (this.softScanning == false && this._scannerI != null)
			{
				this.softScanning = true;
				this._scannerI.ScanStart();
			}
		}

		private void StopSoftScan()
		{
			if (this.softScanning && this._scannerI != null)
			{
				this.softScanning = false;
				this._scannerI.ScanStop();
			}
		}

		public override bool IsTurnedOn
		{
			get { return this._turnedOn; }
		}

		protected override void TurnOffInternal()
		{
			lock (this)
			{
				// When not bound, this returns early and leaves _turnedOn unchanged.
				if (!this._serviceInitialized) return;
				if (this._scannerI != null)
				{
					this._scannerI.SetScanEnable(false);
				}

				// Unbinding after disabling releases both the service and the broadcast receiver
				// while the scanner is off.
				this._deinitializeInterface();
				this._turnedOn = false;
			}
		}

		protected override void TurnOnInternal()
		{
			lock (this)
			{
				// Already bound: enable scanning on the connected service and mark the scanner on.
				if (this._serviceInitialized && this._scannerI != null)
				{
					this._scannerI.SetScanEnable(true);
				}
				// If the service is not yet connected, this flag makes the connect callback enable
				// scanning; _inititalizeInterface returns early when already bound.
				this._scannerStateOnStart = true;
				this._inititalizeInterface();
				this._turnedOn = true;
			}
		}

		protected override void OnPause()
		{
			base.TurnOff();
			base.OnPause();
		}

		protected override void OnResume()
		{
			base.TurnOn();
			base.OnResume();
		}

		#region Settings
		public override bool IsSettingsAvailable
		{
			get { return true; }
		}
		public override void ShowSettings()
		{
			var intent = new Intent();
			// Opens the tray service app's own settings screen from the current owner form, with
			// request code 1.
			intent.SetClassName("app.dsic.barcodetray", "app.dsic.barcodetray.MainActivity");
			((Activity)FormStack.OwnerForm).StartActivityForResult(intent, 1);
		}
		#endregion
	}
}
