/*
 * Drives the MT60E's built-in scan engine through broadcasts. Settings go out as
 * ACTION_BAR_SCANCFG intents carrying integer extras, and decoded scans come back as
 * ACTION_BAR_SCAN broadcasts to the IntentReceiver, which calls OnIntentReceive. The constructor
 * registers that receiver, powers the engine on and pushes the settings. OnPause unregisters the
 * receiver, and OnResume powers the engine on and registers it again. The isTurnedOn flag, set by
 * TurnOnInternal and TurnOffInternal, only decides whether a received scan reaches OnScan or is
 * rejected with a message; it does not change the engine's power.
 */
using Android.Content;

using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Newland.NLS_MT60E
{
#pragma warning disable CA1416
	/// <summary>
	/// Сканер MT60E.
	/// </summary>
	public class MT60EScanner : BarcodeScanner, IIntentReceiverCallback
	{
		#region INTEGRATION. BAR_SCANCFG

		/// <summary>
		/// Integration: BAR_SCANCFG
		/// </summary>
		public const string BAR_SCANCFG = "ACTION_BAR_SCANCFG";

		/// <summary>
		/// INTEGRATION: SCAN POWER
		/// </summary>
		public const string SCAN_POWER = "EXTRA_SCAN_POWER";

		/// <summary>
		/// INTEGRATION: TRIG MODE
		/// </summary>
		public const string TRIG_MODE = "EXTRA_TRIG_MODE";

		/// <summary>
		/// INTEGRATION: SCAN MODE
		/// </summary>
		public const string SCAN_MODE = "EXTRA_SCAN_MODE";

		/// <summary>
		/// INTEGRATION: SCAN_AUTOENT
		/// </summary>
		public const string SCAN_AUTOENT = "EXTRA_SCAN_AUTOENT";

		/// <summary>
		/// INTEGRATION: SCAN_NOTY_SND
		/// </summary>
		public const string SCAN_NOTY_SND = "EXTRA_SCAN_NOTY_SND";

		/// <summary>
		/// INTEGRATION: SCAN_NOTY_VIB
		/// </summary>
		public const string SCAN_NOTY_VIB = "EXTRA_SCAN_NOTY_VIB";

		/// <summary>
		/// INTEGRATION: SCAN_NOTY_LED
		/// </summary>
		public const string SCAN_NOTY_LED = "EXTRA_SCAN_NOTY_LED";

		#endregion

		#region BAR_SCAN INTENTS

		/// <summary>
		/// INTEGRATION: BAR_SCAN
		/// </summary>
		public const string BAR_SCAN = "ACTION_BAR_SCAN";

		/// <summary>
		/// INTEGRATION: BAR_TRIGSCAN
		/// </summary>
		public const string BAR_TRIGSCAN = "ACTION_BAR_TRIGSCAN";

		#endregion

		#region EXTRAS

		/// <summary>
		/// INTEGRATION: SCAN_DATA
		/// </summary>
		public const string SCAN_DATA = "EXTRA_SCAN_DATA";

		/// <summary>
		/// INTEGRATION: SCAN_STATE
		/// </summary>
		public const string SCAN_STATE = "EXTRA_SCAN_STATE";
		#endregion

		/// <summary>
		/// Used for every broadcast and for registering and unregistering the receiver.
		/// </summary>
		private readonly Context context;
		private bool isTurnedOn;
		private readonly IntentReceiver receiver;
		/// <summary>
		/// Tracks registration so that repeated pause, resume and dispose calls never register the
		/// receiver twice or unregister one that is not registered.
		/// </summary>
		private bool isReceiverRegistered;

		/// <inheritdoc/>
		public override bool IsTurnedOn => isTurnedOn;

		/// <summary>
		/// Сканер для MT60E.
		/// </summary>
		public MT60EScanner(Context context)
		{
			Log.LogCat("MT60EScanner ctor", "Integration");

			this.context = context;
			receiver = new IntentReceiver(this);
			RegisterReceiver();

			//Чтобы всегда был включен сканер
			ToggleScan(true);

			// IsFirstRun is cleared in finally, so even if a broadcast throws, the first run
			// counts as done and the signal settings are not retried on the next start.
			try
			{
				if (PreferenceUtils.Instance.IsFirstRun)
				{
					// Sound, vibration and LED notifications are sent only while IsFirstRun is
					// set, so later starts leave these settings as they are on the device.
					StartConfigSignals();
				}

				// Trigger mode, scan mode and auto-enter values are sent on every construction,
				// unlike the signal settings.
				StartConfigRequired();
			}
			finally
			{
				PreferenceUtils.Instance.IsFirstRun = false;
			}
		}

		private void RegisterReceiver()
		{
			// The guard lets both the constructor and OnResume call this without a double
			// registration.
			if (!isReceiverRegistered)
			{
				Log.LogCat("RegisterReceiver", "Integration");
				context.SafeRegisterReceiver(receiver, new IntentFilter(BAR_SCAN), true);
				isReceiverRegistered = true;
			}
		}

		private void UnregisterReceiver()
		{
			if (isReceiverRegistered)
			{
				Log.LogCat("UnregisterReceiver", "Integration");
				context.UnregisterReceiver(receiver);
				isReceiverRegistered = false;
			}
		}

		/// <summary>
		/// Sends EXTRA_SCAN_POWER as 1 or 0. Every call in this class passes true, so the engine is
		/// left powered after dispose as well.
		/// </summary>
		private void ToggleScan(bool enable)
		{
			Log.LogCat($"ToggleScan {enable}", "Integration");
			var clientIntent = new Intent(BAR_SCANCFG);
			clientIntent.PutExtra(SCAN_POWER, enable ? 1 : 0);
			context.SendBroadcast(clientIntent);
		}

		private void StartConfigSignals()
		{
			var clientIntent = new Intent(BAR_SCANCFG);
			clientIntent.PutExtra(SCAN_NOTY_SND, 1);
			clientIntent.PutExtra(SCAN_NOTY_VIB, 1);
			clientIntent.PutExtra(SCAN_NOTY_LED, 1);
			context.SendBroadcast(clientIntent);
		}

		private void StartConfigRequired()
		{
			var clientIntent = new Intent(BAR_SCANCFG);
			clientIntent.PutExtra(TRIG_MODE, 0);
			clientIntent.PutExtra(SCAN_MODE, 3);
			clientIntent.PutExtra(SCAN_AUTOENT, 0);
			context.SendBroadcast(clientIntent);
		}

		/// <inheritdoc />
		protected override void OnPause()
		{
			Log.LogCat("OnPause", "Integration");

			UnregisterReceiver();
		}

		/// <inheritdoc />
		protected override void OnResume()
		{
			Log.LogCat("OnResume", "Integration");

			ToggleScan(true);
			RegisterReceiver();
		}

		/// <inheritdoc />
		public void OnIntentReceive(Context context, Intent intent)
		{
			// A scan that arrives while the scanner is turned off is dropped, and the user sees an
			// error balloon instead.
			if (!isTurnedOn)
			{
				Baloon.ShowErrorAnyway(LR.Get("This window does not support scanning!"));
				return;
			}

			if (intent.HasExtra(SCAN_STATE))
			{
				// HasExtra was checked just above, so -1 is only a fallback. Only state 0 with a
				// SCAN_DATA extra counts as a decoded barcode; other states are ignored.
				var scanState = intent.GetIntExtra(SCAN_STATE, -1);

				try
				{
					if (scanState == 0 && intent.HasExtra(SCAN_DATA))
					{
						var barcode = intent.GetStringExtra(SCAN_DATA);
						Log.LogCat($"OnIntentReceive {barcode}", "Integration");

						// A null or empty barcode is ignored without any message.
						if (!string.IsNullOrEmpty(barcode))
						{
							TurnOffAfterSuccessScan();
							OnScan(barcode, BarcodeType.NA);
						}
					}
				}
				catch (System.Exception ex)
				{
					// Only the exception message is logged and nothing is rethrown, so the
					// receiver callback returns normally.
					Log.Write(ex.Message);
				}
			}
		}

		/// <inheritdoc />
		protected override void TurnOffInternal()
		{
			Log.LogCat("TurnOffInternal", "Integration");
			isTurnedOn = false;
		}

		/// <inheritdoc />
		protected override void TurnOnInternal()
		{
			Log.LogCat("TurnOnInternal", "Integration");
			isTurnedOn = true;
		}

		/// <inheritdoc />
		protected override void Dispose(bool disposing)
		{
			Log.LogCat("Dispose", "Integration");

			// Unregistering is guarded, so calling Dispose after OnPause does nothing extra here
			// before the power-on broadcast and base disposal.
			UnregisterReceiver();
			ToggleScan(true);
			base.Dispose(disposing);
		}

	}
#pragma warning restore CA1416
}
