/*
 * Configures a Newland scan engine by broadcast and receives its results. On first run it sends
 * one ACTION_BAR_SCANCFG intent, then per-symbology ACTION_BARCODE_CFG intents. The IntentReceiver
 * registered for nlscan.action.SCANNER_RESULT passes each received barcode to OnScan.
 * TurnOnInternal and TurnOffInternal set the isTurnedOn flag and IsTurnedOn reports it, but
 * OnIntentReceive does not read it.
 */
using Android.Content;

using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Newland.NLS_NQ1500
{
#pragma warning disable CA1416
	internal class NlsNQuireScanner : BarcodeScanner, IIntentReceiverCallback
	{
		private const string BAR_SCANCFG = "ACTION_BAR_SCANCFG";
		private const string BARCODE_CFG = "ACTION_BARCODE_CFG";
		private const string SCAN_POWER = "EXTRA_SCAN_POWER";
		private const string TRIG_MODE = "EXTRA_TRIG_MODE";
		private const string SCAN_MODE = "EXTRA_SCAN_MODE";
		private const string FAIL_BROADCAST = "SEND_SCAN_FAIL_BROADCAST";
		private const string SCAN_AUTOENT = "EXTRA_SCAN_AUTOENT";
		private const string NOTY_SND = "EXTRA_SCAN_NOTY_SND";
		private const string NOTY_VIB = "EXTRA_SCAN_NOTY_VIB";
		private const string NOTY_LED = "EXTRA_SCAN_NOTY_LED";

		private const string SCAN_TIMEOUT = "SCAN_TIMEOUT";
		private const string SCAN_INTERVAL = "SCAN_INTERVAL";
		private const string TRIGGER_MODE_MAIN = "TRIGGER_MODE_MAIN";

		private const string SCANNER_RESULT = "nlscan.action.SCANNER_RESULT";
		private const string CODE_ID = "CODE_ID";
		private const string PROPERTY = "PROPERTY";
		private const string VALUE = "VALUE";

		private readonly Context _context;
		private IntentReceiver _receiver;
		private bool isTurnedOn;

		public override bool IsTurnedOn => isTurnedOn;

		/// <summary>
		/// Symbology identifiers enabled during first-run configuration, each getting its own group
		/// of broadcasts in this order.
		/// </summary>
		private readonly System.Collections.Generic.List<string> defaultBarcode = new System.Collections.Generic.List<string> { "PDF417", "EAN8", "EAN13", "CODE128", "UCCEAN128", "QR", "DM", "RSS" };

		public NlsNQuireScanner(Context context)
		{
			Log.LogCat(nameof(NlsNQuireScanner), "integration");

			_context = context;
			RegisterReceiver();
			// IsFirstRun is cleared only after ConfigurateScanner returns. If a broadcast throws,
			// the flag stays set and configuration runs again on the next construction.
			if (PreferenceUtils.Instance.IsFirstRun)
			{
				this.ConfigurateScanner();
				PreferenceUtils.Instance.IsFirstRun = false;
			}
		}

		private void RegisterReceiver()
		{
			// Creates a new receiver on each call. The constructor is the only caller, and Dispose
			// unregisters this instance.
			_receiver = new IntentReceiver(this);
			_context.SafeRegisterReceiver(_receiver, new IntentFilter(SCANNER_RESULT), true);
		}

		/// <summary>
		/// Sends the general settings as one broadcast with four integer extras before the
		/// per-symbology settings.
		/// </summary>
		private void ConfigurateScanner()
		{
			var intent = new Intent(BAR_SCANCFG);
			intent.PutExtra(SCAN_MODE, 3);
			intent.PutExtra(FAIL_BROADCAST, 0);
			intent.PutExtra(SCAN_AUTOENT, 0);
			intent.PutExtra(TRIG_MODE, 2);

			_context.SendBroadcast(intent);

			EnableBarcodes();
		}

		/// <summary>
		/// One Intent is reused per symbology, because PutExtra replaces CODE_ID, PROPERTY and
		/// VALUE before each send. With 8 symbologies and 2 properties each (Enable, TrsmtChkChar),
		/// plus Digit2 and Digit5 for EAN13, this sends 18 broadcasts.
		/// </summary>
		private void EnableBarcodes()
		{
			foreach (var barcode in defaultBarcode)
			{
				var barIntent = new Intent(BARCODE_CFG);
				barIntent.PutExtra(CODE_ID, barcode);
				barIntent.PutExtra(PROPERTY, "Enable");
				barIntent.PutExtra(VALUE, "1");
				_context.SendBroadcast(barIntent);

				barIntent.PutExtra(CODE_ID, barcode);
				barIntent.PutExtra(PROPERTY, "TrsmtChkChar");
				barIntent.PutExtra(VALUE, "1");
				_context.SendBroadcast(barIntent);

				// Only EAN13 gets its 2-digit and 5-digit add-on properties switched on.
				if (barcode == "EAN13")
				{
					barIntent.PutExtra(CODE_ID, barcode);
					barIntent.PutExtra(PROPERTY, "Digit2");
					barIntent.PutExtra(VALUE, "1");
					_context.SendBroadcast(barIntent);
					barIntent.PutExtra(CODE_ID, barcode);
					barIntent.PutExtra(PROPERTY, "Digit5");
					barIntent.PutExtra(VALUE, "1");
					_context.SendBroadcast(barIntent);
				}
			}
		}

		public void OnIntentReceive(Context context, Intent intent)
		{
			// Reads the barcode from the SCAN_BARCODE1 extra and forwards it with BarcodeType.NA,
			// with no check of isTurnedOn and no check for an empty value.
			var barcode = intent.GetStringExtra("SCAN_BARCODE1");

			OnScan(barcode, BarcodeType.NA);
		}

		protected override void TurnOffInternal()
		{
			isTurnedOn = false;
		}

		protected override void TurnOnInternal()
		{
			isTurnedOn = true;
		}

		protected override void Dispose(bool disposing)
		{
			// SafeUnregisterReceiver is given the receiver created in RegisterReceiver before the
			// base class disposes.
			_context.SafeUnregisterReceiver(_receiver);
			base.Dispose(disposing);
		}
	}
#pragma warning restore CA1416
}
