/*
 * Receives M85 scan results as broadcasts and, while the scanner is turned on, forwards each one
 * with a resolved symbology to the base OnScan. Construction registers the receiver and, on the
 * app's first run, pushes scanner defaults through CilicoIoTBarcodeTypes. OnPause unregisters the
 * receiver and switches the device to its fast-and-broadcast receive model. OnResume switches back
 * to broadcast-only and registers again.
 */
using System;
using System.Threading;
using Android.Content;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Cilico.M85
{
	public class CilicoM85Scanner : BarcodeScanner, IIntentReceiverCallback
	{
		private const string BroadcastAction = "com.barcode.sendBroadcast";
		private const string ScanResultAction = "android.intent.action.SCANRESULT";
		private const string BarcodeExtraName = "BARCODE";
		private const string ScanResultBarcodeExtraName = "value";
		/// <summary>
		/// Wait times between the two retries of the first-run defaults; the second retry runs
		/// about 4 seconds after the work is queued.
		/// </summary>
		private static readonly int[] FirstRunDefaultRetryDelays = { 1000, 3000 };
		private const string MessageAboutConfigurationDevice = "Make sure you have the correct method of sending the barcode installed. To do this go to the IoT OS application, then go to SCAN, then click on the top left menu button and go to Scan Setting, then you need to select Broadcast in the Barcode Receive Modes section, and enable Left and SytaTo if they are disabled.";

		private readonly Context _context;
		private readonly BroadcastReceiver _broadcastReceiver;
		private bool _isReceiverRegistered;
		private bool _isTurnedOn;

		public CilicoM85Scanner(Context context)
		{
			Log.Write("CilicoM85Integration CilicoM85Scanner", Log.LogType.Debug);
			_context = context;
			_broadcastReceiver = new IntentReceiver(this);
			RegisterBroadcastMethod();
			FirstRun();
		}

		public override bool IsTurnedOn
		{
			get
			{
				return _isTurnedOn;
			}
		}

		protected override void TurnOnInternal()
		{
			_isTurnedOn = true;
		}

		protected override void TurnOffInternal()
		{
			_isTurnedOn = false;
		}

		protected override void OnPause()
		{
			Log.Write("CilicoM85Integration OnPause", Log.LogType.Debug);
			if (_isReceiverRegistered)
			{
				_context.UnregisterReceiver(_broadcastReceiver);
				_isReceiverRegistered = false;
			}
			CilicoIoTBarcodeTypes.EnableExternalReceiveMode(_context);
		}

		protected override void OnResume()
		{
			Log.Write("CilicoM85Integration OnResume", Log.LogType.Debug);
			CilicoIoTBarcodeTypes.EnableAppReceiveMode(_context);
			RegisterBroadcastMethod();
		}

		/// <summary>
		/// Tries the BARCODE extra first, then value; an intent carrying neither, or only empty
		/// strings, is dropped with a debug log.
		/// </summary>
		public void OnIntentReceive(Context context, Intent intent)
		{
			if (!IsTurnedOn)
				return;

			var barcode = intent?.GetStringExtra(BarcodeExtraName);
			if (string.IsNullOrEmpty(barcode))
				barcode = intent?.GetStringExtra(ScanResultBarcodeExtraName);

			if (string.IsNullOrEmpty(barcode))
			{
				Log.Write("CilicoM85Integration OnIntentReceive empty barcode", Log.LogType.Debug);
				return;
			}

			var barcodeType = CilicoIoTBarcodeTypes.Resolve(intent, barcode);
			base.OnScan(barcode, barcodeType);
			Log.Write($"CilicoM85Integration OnIntentReceive barcode: {barcode}, type: {barcodeType}", Log.LogType.Debug);
		}

		private void FirstRun()
		{
			if (!PreferenceUtils.Instance.IsFirstRun)
				return;
			Log.Write("CilicoM85Integration FirstRun", Log.LogType.Debug);
			ApplyFirstRunDefaults();

			// The setup message is shown from a pool thread. IsFirstRun is cleared right after
			// queueing, so the setup is not repeated on later runs.
			ThreadPool.QueueUserWorkItem((o) =>
			{
				MessageBox.Show(_context, LR.Get(MessageAboutConfigurationDevice), LR.Get("Initial setup"), MessageBoxButtons.OK);
			});
			PreferenceUtils.Instance.IsFirstRun = false;
		}

		private void ApplyFirstRunDefaults()
		{
			CilicoIoTBarcodeTypes.EnableFirstRunDefaults(_context);
			// The retries run off the calling thread, so the constructor returns after the first
			// pass of defaults.
			ThreadPool.QueueUserWorkItem((o) =>
			{
				foreach (var delay in FirstRunDefaultRetryDelays)
				{
					Thread.Sleep(delay);
					CilicoIoTBarcodeTypes.EnableFirstRunDefaults(_context);
				}
			});
		}

		private void RegisterBroadcastMethod()
		{
			try
			{
				// This guard keeps the constructor and OnResume from registering twice. The flag
				// is set only after registration succeeds, so a failed attempt is tried again on
				// the next OnResume.
				if (_isReceiverRegistered)
					return;

				Log.Write($"CilicoM85Integration RegisterBroadcastMethod", Log.LogType.Debug);
				IntentFilter intentFilter = new IntentFilter();
				intentFilter.AddAction(BroadcastAction);
				intentFilter.AddAction(ScanResultAction);
				_context.SafeRegisterReceiver(_broadcastReceiver, intentFilter, true);
				_isReceiverRegistered = true;
			}
			catch (Exception e)
			{
				Log.Write("Register Cilico M85 receiver error", e, Log.LogType.Error);
			}
		}
	}
}
