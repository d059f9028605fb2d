/*
 * Drives a Newland scanner that delivers barcodes as broadcast intents. The constructor prepares a
 * receiver for the decode-complete action. On the first run recorded in default shared
 * preferences, it tells the user to switch the device output to broadcast mode. OnResume registers
 * the receiver and sets the system trigger-button property to match the on/off state. OnPause
 * unregisters the receiver and sets the property back to true. Each received intent turns the
 * scanner off before passing the text to OnScan, so every scan needs a new TurnOn.
 */
using Android.Content;
using Android.Preferences;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.DeviceDependency;

namespace Alnotor.IntegrationsLib.Newland
{
	public class HT35BarcodeScanner : BarcodeScanner, IIntentReceiverCallback
	{
		private readonly Context _context;
		private bool _isTurnedOn;
		/// <summary>
		/// Tracks whether _receiver is currently registered, so repeated pause or resume calls
		/// neither register it twice nor unregister a receiver Android no longer holds, which
		/// throws.
		/// </summary>
		private volatile bool _isRegisteredReceiver;
		private readonly IntentReceiver _receiver;
		private readonly IntentFilter _intentFilter;

		public override bool IsTurnedOn => _isTurnedOn;

		public HT35BarcodeScanner(Context context)
		{
			_context = context;

			_receiver = new IntentReceiver(this);
			_intentFilter = new IntentFilter(NewlandSpeedDataConst.RECEIVE_DATA_ACTION);

			if (IsFirstRun(_context))
			{
				CompactForms.MessageBox.ShowOK(LR.Get(CHANGE_SETTINGS_ALERT), LR.Get("Barcode reader settings"));
				SetFirstRunFalse(_context);
			}
		}

		protected override void OnPause()
		{
			try
			{
				ToggleRegistrationReceiver(false);
				// While paused the trigger buttons are left enabled, whatever _isTurnedOn holds.
				ToggleScanPossibility(true);

				base.OnPause();
			}
			catch(System.Exception exc)
			{
				Log.Write(exc);
			}
		}

		protected override void OnResume()
		{
			try
			{
				ToggleRegistrationReceiver(true);
				ToggleScanPossibility(_isTurnedOn);

				base.OnResume();
			}
			catch(System.Exception exc)
			{
				Log.Write(exc);
			}
		}

		protected override void TurnOffInternal()
		{
			try
			{
				// Repeated calls return early, so the property is written only on a real state
				// change.
				if(!_isTurnedOn)
				{
					return;
				}
				_isTurnedOn = false;

				ToggleScanPossibility(false);
			}
			catch(System.Exception exc)
			{
				Log.Write(exc);
			}
		}

		protected override void TurnOnInternal()
		{
			try
			{
				if(_isTurnedOn)
				{
					return;
				}
				_isTurnedOn = true;

				ToggleScanPossibility(true);
			}
			catch(System.Exception exc)
			{
				Log.Write(exc);
			}
		}

		private void ToggleScanPossibility(bool toggle)
		{
			SystemProperties.SetProp(NewlandSpeedDataConst.TRIGGER_BUTTONS_STATE_PROP, toggle ? "true" : "false");
		}

		private bool ToggleRegistrationReceiver(bool toggle)
		{
			try
			{
				if(toggle && !_isRegisteredReceiver)
				{
					_context.SafeRegisterReceiver(_receiver, _intentFilter, true);
					_isRegisteredReceiver = true;
				}
				else if(!toggle && _isRegisteredReceiver)
				{
					_context.UnregisterReceiver(_receiver);
					_isRegisteredReceiver = false;
				}
				return true;
			}
			catch(System.Exception e)
			{
				Log.Write(e);
				return false;
			}
		}

		protected bool IsFirstRun(Context context)
		{
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);
			// True when the key is missing or holds anything other than "false".
			return prefs.GetString("isFirstRun", "") != "false" || !prefs.Contains("isFirstRun");
		}

		private void SetFirstRunFalse(Context context)
		{
			var prefs = PreferenceManager.GetDefaultSharedPreferences(context);
			var editor = prefs.Edit();

			editor?.PutString("isFirstRun", "false");
			editor?.Commit();
		}

		private const string CHANGE_SETTINGS_ALERT =
			"To scan correctly, you need to launch the 'Barcode' application, enter the 'Config_Default', set 'Output Mode' to the 'Broadcast only' option and reload device.";

		public void OnIntentReceive(Context context, Intent intent)
		{
			// Turning off first disables the trigger buttons, so one TurnOn gives one scan; the
			// type is unknown because the intent carries only the text.
			TurnOff();
			string data = intent.GetStringExtra(NewlandSpeedDataConst.BARCODE_VALUE_EXTRA);
			OnScan(data, BarcodeType.UnknownCode, true);
		}
	}
}
