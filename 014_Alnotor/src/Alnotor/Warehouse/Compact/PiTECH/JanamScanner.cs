/*
 * Connects a broadcast-driven barcode scanner service to the app's BarcodeScanner base class. The
 * constructor first detects the OS build family from Build.Display. It then registers a receiver
 * for scan-result broadcasts, sends intents that enable the scanner plugin and disable the device
 * trigger button, and, on HHT117 builds only, registers a second receiver for trigger down/up
 * broadcasts. Key events and trigger broadcasts call StartScanning and StopScanning, which send
 * soft-trigger intents, and scanning starts only while the scanner is turned on. Results go
 * through BarcodeDataBroadcastReceiver and _processOnScan to OnScan. Dispose unregisters both
 * receivers and, except on Alps builds, restores the trigger and disables the plugin.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Alnotor.Barcoding;
using Alnotor.Compact.Core.PiTECH;
using System;
using System.Threading;


namespace Alnotor.Warehouse.Compact.PiTECH
{
	/// <summary>
	/// The class provides an opportunity to get data from a barcode scanner on PiTECH computers.
	/// </summary>
	public class JanamScanner : BarcodeScanner, DecodeCallback, ErrorCallback
	{
		/// <summary>
		/// Build family that decides whether a trigger receiver is registered and whether Dispose
		/// sends the restoring intents.
		/// </summary>
		private enum OsBuildType
		{
			Alps,
			HHT47,
			HHT117,
		}

		/// <summary>
		/// Reassigned by DetermineOsType at the start of the constructor.
		/// </summary>
		OsBuildType _osType = OsBuildType.HHT117;
		private const int REQUEST_SETTINGS_ACTIVITY_CODE = 1032;

		private const string ACTION_SCANNERINPUTPLUGIN = "com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN";
		private const string ACTION_SOFTSCANTRIGGER = "com.hht.emdk.datawedge.api.ACTION_SOFTSCANTRIGGER";
		private const string EXTRA_PARAMETER = "com.hht.emdk.datawedge.api.EXTRA_PARAMETER";
		private const string ACTION_DATA = "DATA_SCAN";
		private const string ACTION_DEVICE_TRIGGER_DOWN = "TRIGGERBUTTON_DOWN";
		private const string ACTION_DEVICE_TRIGGER_UP = "TRIGGERBUTTON_UP";
		private const string EXTRA_BARCODE_DATA = "com.hht.emdk.datawedge.data_string";
		private const string EXTRA_BARCODE_TYPE = "com.hht.emdk.datawedge.data_type";
		private const string EXTRA_BARCODE_LENGTH = "com.hht.emdk.datawedge.data_length";
		private const string EXTRA_BARCODE_BYTEARRAY = "com.hht.emdk.datawedge.data_bytearray";

		void DetermineOsType()
		{
			// Starts at HHT117, so a Display string with neither prefix keeps that family. The
			// Alps prefix is tested first and returns at once.
			_osType = OsBuildType.HHT117;
			if (Build.Display.StartsWith(BUILD_NUMBER_ALPS_PREFIX))
			{
				_osType = OsBuildType.Alps;
				return;
			}
			if (Build.Display.StartsWith(BUILD_NUMBER_HHT_PREFIX))
			{
				// Orders the whole Display string against the threshold: "HHT.1.0120" differs
				// first at '2' > '1' and becomes HHT117, while "HHT.1.0047" differs at '0' < '1'
				// and becomes HHT47.
				if (string.Compare(Build.Display, BUILD_NUMBER_ALLOW_DISABLE) >= 0)
				{
					_osType = OsBuildType.HHT117;
				}
				else
				{
					_osType = OsBuildType.HHT47;
				}
			}
		}

		public JanamScanner()
		{
			DetermineOsType();

			// Registered before the plugin is enabled, and kept in a field so Dispose can
			// unregister it.
			_broadCast = new BarcodeDataBroadcastReceiver(this);
			_registerReciever(_broadCast);

			// Each _sendItent sleeps 10 ms, so the constructor blocks the calling thread for every
			// intent it sends.
			_sendItent(ACTION_SCANNERINPUTPLUGIN, EXTRA_PARAMETER, "ENABLE_PLUGIN");

			if (CanDisableScanWedge)
			{
				DisableScanWedge();
			}

			// Turns off the device's own trigger handling. From here on, scans run through
			// StartScanning's soft-trigger intents.
			_sendItent(ACTION_SOFTSCANTRIGGER, EXTRA_PARAMETER, "DISABLE_TRIGGERBUTTON");

			// On HHT47 and Alps builds no trigger receiver exists, so only OnGlobalKeyDown and
			// OnGlobalKeyUp start and stop scanning.
			if (NeedRegisterBrodCastRecevier)
			{
				_triggerRecv = new TriggerBroadcastReceiver(this);
				_registerTriggerReciever(_triggerRecv);
			}

			JanamScannerSymbologySetting.InitializeSettings();
		}

		private bool CanDisableScanWedge => false;

		private bool CanSetSymbologySettings => true;

		/// <summary>
		/// True for HHT117, which includes a Display string that matches neither prefix.
		/// </summary>
		private bool NeedRegisterBrodCastRecevier => _osType == OsBuildType.HHT117;


		/// <summary>
		/// Logs the ScanWedge state and throws an Exception with a user-facing message when it
		/// reports enabled. A failed read counts as disabled.
		/// </summary>
		private void VerifyScanWedge()
		{
			var enabled = IsScanWedgeEnabled;
			Alnotor.Log.Write("ScanWedgeEnabled = " + enabled);
			if (enabled)
				throw new Exception("Внимание! Включен ScanWedge!\r\nЭто может привести к неверной работе сканера в программе. Выключите его и перезагрузите терминал.");
		}

		private void DisableScanWedge()
		{
			_sendItent("com.oem.startup.ACTION_SCANWEDGEPRIVATE", "com.oem.startup.EXTNAME_PRIVATE_PARAMETER", "com.oem.startup.EXTVAL_SCANWEDGE_DISABLE");
		}

		static readonly Android.Net.Uri CONTENT_URI = Android.Net.Uri.Parse("content://com.oem.startup.ScannerParaProvider/settings");

		/// <summary>
		/// Callback path for DecodeCallback. It decodes the first nBarcodeLength bytes as ASCII, so
		/// a length that is negative or larger than the array makes GetString throw. TurnOff runs
		/// before OnScan, so the scanner is already off when scan handlers run.
		/// </summary>
		public void onDecodeComplete(int nBarcodeType, int nBarcodeLength, byte[] arrBarcode)
		{
			var barcodeData = System.Text.Encoding.ASCII.GetString(arrBarcode, 0, nBarcodeLength);
			TurnOff();
			AudioPlayer.PlayBarcode();
			OnScan(barcodeData, Barcode2BarcodeType(nBarcodeType));
		}

		/// <summary>
		/// Any code not listed, including the 0 that the data receiver uses when the type extra is
		/// missing, maps to Unknown.
		/// </summary>
		private BarcodeType Barcode2BarcodeType(int value)
		{
			// see JANAM_TYPES enum in SDKBarcodeTypeDef.java

			switch (value)
			{
				case 14: // DM, BarcodeReader.BARCODE_DATAMATRIX_TYPE
				case 15:
				case 48: // Micro QR, BarcodeReader.BARCODE_MICRO_QR_TYPE
				case 49: // Micro PDF, BarcodeReader.BARCODE_MICRO_PDF417_SYMBOLOGY_TYPE
				case 50: // Aztec, BarcodeReader.BARCODE_AZTEC_TYPE
					return BarcodeType.Data2DCode;
			}

			return BarcodeType.Unknown;
		}

		/// <summary>
		/// Decoder events are accepted and ignored.
		/// </summary>
		public void onEvent(int nParam1, int nParam2, byte[] arrData)
		{
		}

		/// <summary>
		/// Decoder errors are accepted and ignored.
		/// </summary>
		public void onError(int paramInt, Java.Lang.Object paramBarCodeReaderCommon)
		{
		}

		protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
		{
			// Ignores auto-repeat, so holding the center button toggles scanning once and not on
			// every repeat.
			if (e.Event.RepeatCount > 0)
				return;

			switch ((int)e.KeyCode)
			{
				case 233:  // Only with a mechanical trigger.
					StartScanning();
					break;
				case unchecked((int)0xFFFF): // Center button
					if (_isScanning)
						StopScanning();
					else
						StartScanning();
					break;
			}
		}

		protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
		{
			// Only the trigger key acts on release. The center button acts on key down only, where
			// it toggles.
			switch ((int)e.KeyCode)
			{
				case 233:  // Only with a mechanical trigger.
					StopScanning();
					break;
			}
		}

		private void _processOnScan(int barcodeType, int barcodeLen, string barcodeData)
		{
			// Runs before the validity checks, so even an empty or negative-length result turns
			// the scanner off.
			TurnOffAfterSuccessScan();

			if (string.IsNullOrEmpty(barcodeData))
				return;

			if (barcodeLen < 0)
				return;

			// Trims the data to the reported length: "12345X" with length 5 gives "12345". A
			// length of 0 gives an empty string that still reaches OnScan, and a length at or
			// above the data length keeps the string whole.
			if (barcodeLen < barcodeData.Length)
				barcodeData = barcodeData.Substring(0, barcodeLen);
			OnScan(barcodeData, Barcode2BarcodeType(barcodeType));
		}

		private void _registerReciever(BarcodeDataBroadcastReceiver broadCast)
		{
			var intentFilter = new IntentFilter(ACTION_DATA);
			// Registered on the application context, and unregistered there in Dispose.
			Alnotor.Common.Context.RegisterReceiver(broadCast, intentFilter);
		}

		private void _registerTriggerReciever(TriggerBroadcastReceiver triggerRecv)
		{
			var intentFilter = new IntentFilter(ACTION_DEVICE_TRIGGER_DOWN);
			intentFilter.AddAction(ACTION_DEVICE_TRIGGER_UP);
			Alnotor.Common.Context.RegisterReceiver(triggerRecv, intentFilter);
		}

		private void _sendItent(string action, string extraName = null, string extraValue = null)
		{
			var intent = new Intent(action);
			// The extra is added only when its name is non-empty; its value may be null.
			if (!string.IsNullOrEmpty(extraName))
				intent.PutExtra(extraName, extraValue);

			Alnotor.Common.Context.SendBroadcast(intent);

			// Blocks the caller for 10 ms after each broadcast, so StartScanning's two intents
			// cost about 20 ms.
			Thread.Sleep(10);
		}

		/// <summary>
		/// Set by TurnOnInternal and TurnOffInternal. It gates StartScanning only, so StopScanning
		/// still works after the scanner is turned off.
		/// </summary>
		private bool _enabled;
		/// <summary>
		/// Makes a second Dispose call return without unregistering again or resending intents.
		/// </summary>
		private bool _disposed;
		public override bool IsTurnedOn { get { return _enabled; } }

		private BarcodeDataBroadcastReceiver _broadCast;
		private TriggerBroadcastReceiver _triggerRecv;

		/// <summary>
		/// Represents a callback for barcode scanning.
		/// </summary>
		/// <param name="barcodeType">Type of the barcode.</param>
		/// <param name="barcodeLength">Length of the barcode.</param>
		/// <param name="barcodeData">The barcode data.</param>
		public delegate void OnScanHandler(int barcodeType, int barcodeLength, string barcodeData);

		/// <summary>
		/// Threshold for DetermineOsType: an HHT Display string that sorts at or after this value
		/// counts as HHT117.
		/// </summary>
		private const string BUILD_NUMBER_ALLOW_DISABLE = "HHT.1.0117C";
		private const string BUILD_NUMBER_ALPS_PREFIX = "ALPS";
		private const string BUILD_NUMBER_HHT_PREFIX = "HHT";

		/// <summary>
		/// Starts the scanning.
		/// </summary>
		public void StartScanning()
		{
			// A start request while turned off is dropped without sending any intent.
			if (!_enabled)
				return;

			if (_isScanning)
				return;

			// STOP is sent before every START, and _isScanning is set only after both broadcasts.
			_sendItent(ACTION_SOFTSCANTRIGGER, EXTRA_PARAMETER, "STOP_SCANNING");
			_sendItent(ACTION_SOFTSCANTRIGGER, EXTRA_PARAMETER, "START_SCANNING");

			_isScanning = true;
		}

		/// <summary>
		/// Stops the scanning.
		/// </summary>
		public void StopScanning()
		{
			// Skips the intent when this class has no record of an active scan.
			if (!_isScanning)
				return;

			_sendItent(ACTION_SOFTSCANTRIGGER, EXTRA_PARAMETER, "STOP_SCANNING");
			_isScanning = false;
		}

		/// <summary>
		/// Local record of the soft-trigger state, changed only by StartScanning and StopScanning;
		/// scan results do not change it.
		/// </summary>
		private bool _isScanning;

		/// <summary>
		/// Turns the scanner on.
		/// </summary>
		protected override void TurnOnInternal()
		{
			if (_enabled)
				return;

			_enabled = true;
		}

		/// <summary>
		/// Turns the scanner off.
		/// </summary>
		protected override void TurnOffInternal()
		{
			if (!_enabled)
				return;

			_enabled = false;
		}

		/// <summary>
		/// Reports no settings screen, although the settings calls below still forward to
		/// CustomJanumScannerSettingsScreen.
		/// </summary>
		public override bool IsSettingsAvailable
		{
			get { return false; }
		}

		public override bool SettingsOnCreatePreferences(AndroidX.Preference.PreferenceFragmentCompat parentFragment, Bundle bundle, string s)
		{
			return CustomJanumScannerSettingsScreen.Instance.SettingsOnCreatePreferences(parentFragment, bundle, s);
		}

		public override void SettingsOnViewCreated(AndroidX.Preference.PreferenceFragmentCompat parentFragment, View view, Bundle savedInstanceState)
		{
			CustomJanumScannerSettingsScreen.Instance.SettingsOnViewCreated(parentFragment);
		}

		public override void SettingsUpdateOnPreferenceActivityExit()
		{
			// Applies the stored preferences through the application context when the preference
			// activity exits.
			CustomJanumScannerSettingsScreen.Instance.ApplyCurrentPreferenceSettings(Alnotor.Common.Context);
		}

		/// <summary>
		///  Backs up symbology settings
		/// </summary>
		public override void BackupSymbologySettings()
		{
			// CanSetSymbologySettings is fixed at true, so each symbology method here forwards to
			// JanamScannerSymbologySetting.
			if (!CanSetSymbologySettings)
				return;
			JanamScannerSymbologySetting.BackupCurrentSettings();
		}

		public override void RestoreSymbologySettings()
		{
			if (!CanSetSymbologySettings)
				return;
			JanamScannerSymbologySetting.RestoreCurrentSettings();
		}

		public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
		{
			if (!CanSetSymbologySettings)
				return;


			// Disables every SCANTYPES entry that maps to a setting before enabling the requested
			// type.
			if (enableOnlyThis)
			{
				// disable all the other barcode types
				foreach (var id in Alnotor.Common.GetEnumValues<CheckMark.SCANTYPES>())
				{
					var setting = JanamScannerSymbologySetting.GetSetting(CheckMark.GetBarcodeType(id));

					if (setting != null)
					{
						setting.Disable();
					}
				}
			}

			var current = JanamScannerSymbologySetting.GetSetting(type);
			// When the requested type has no setting, the method returns here, and with
			// enableOnlyThis every type stays disabled.
			if (current == null)
				return;

			current.Enable();
			// After enabling the main setting, applies any extra settings that
			// JanamScannerSymbologySetting links to this type.
			JanamScannerSymbologySetting.EnableSymbologySettingAdditional(type);
		}

		public override void DisableBarcodeType(BarcodeType type)
		{
			if (!CanSetSymbologySettings)
				return;
			var current = JanamScannerSymbologySetting.GetSetting(type);
			// A type without a setting is ignored.
			if (current != null)
				current.Disable();
		}

		/// <summary>
		/// Defaults the symbology settings.
		/// </summary>
		public override void EnableDefaultBarcodeTypes()
		{
			if (!CanSetSymbologySettings)
				return;

			JanamScannerSymbologySetting.EnableDefaultSettings();
		}

		/// <summary>
		/// Module start and stop do nothing here; the scanner's lifetime runs from the constructor
		/// to Dispose.
		/// </summary>
		public override void StartScannerModule()
		{
		}

		public override void StopScannerModule()
		{
		}

		public override void Dispose()
		{
			if (_disposed)
				return;

			// Unregistering first ensures no scan or trigger broadcast reaches this object after
			// disposal.
			if (_broadCast != null)
				Alnotor.Common.Context.UnregisterReceiver(_broadCast);

			if (_triggerRecv != null)
				Alnotor.Common.Context.UnregisterReceiver(_triggerRecv);

			base.Dispose();
			// Set before the restoring intents are sent, so a second Dispose call skips them as
			// well.
			_disposed = true;

			// On Alps builds the trigger button and the plugin are left as they are.
			if (_osType != OsBuildType.Alps)
			{
				_sendItent(ACTION_SOFTSCANTRIGGER, EXTRA_PARAMETER, "ENABLE_TRIGGERBUTTON");
				_sendItent(ACTION_SCANNERINPUTPLUGIN, EXTRA_PARAMETER, "DISABLE_PLUGIN");
			}
		}

		/// <summary>
		/// Reads the scan broadcast and hands the data to _processOnScan on the thread that
		/// delivers the broadcast.
		/// </summary>
		class BarcodeDataBroadcastReceiver : BroadcastReceiver
		{
			JanamScanner _scanner;

			public override void OnReceive(Context context, Intent intent)
			{
				var barcodeData    = intent.GetStringExtra(EXTRA_BARCODE_DATA);
				// Missing type and length extras default to 0; a length of 0 later trims non-empty
				// data to an empty string.
				var barcodeType    = intent.GetIntExtra(EXTRA_BARCODE_TYPE, 0);
				var barcodeLength  = intent.GetIntExtra(EXTRA_BARCODE_LENGTH, 0);
				var barcodeArray   = intent.GetByteArrayExtra(EXTRA_BARCODE_BYTEARRAY);

				// Without a byte array extra, the string extra goes on as it is.
				if (barcodeArray == null)
				{
					_scanner._processOnScan(barcodeType, barcodeLength, barcodeData);
				}
				else
				{
					// Doesn't look like a symbology issue, in such cases the whole arrays were empty.
					// We cannot correctly get the string because of this bug: barcodeData can be 61 bytes long even though should be 60 bytes.
					// It's an SDK bug

					var strFromArray = System.Text.Encoding.Default.GetString(barcodeArray);
					// Trims the array-decoded string to the reported length, so 61 characters with
					// a length of 60 leave 60.
					if (barcodeLength >= 0 && barcodeLength < strFromArray.Length)
						strFromArray = strFromArray.Substring(0, barcodeLength);
					// Replaces the string extra only when that extra contains the trimmed array
					// text. Otherwise the extra is kept, and _processOnScan trims it by length.
					if (barcodeData != null && barcodeData.Contains(strFromArray))
						barcodeData = strFromArray;
					_scanner._processOnScan(barcodeType, barcodeLength, barcodeData);
				}
			}

			public BarcodeDataBroadcastReceiver(JanamScanner scanner)
			{
				_scanner = scanner;
			}
		}

		/// <summary>
		/// Reads the ScannerEn flag from the named SharedPreferences file of the app's own context.
		/// A missing key gives false, and any exception is logged and treated as false.
		/// </summary>
		bool IsScanWedgeEnabled
		{
			get
			{
				try
				{
					const string scanWedgeSettings = "com.hht.scanwedge";
					const string KEY = "ScannerEn";

					var prefs = Alnotor.Common.Context.GetSharedPreferences(scanWedgeSettings, 0);
					return prefs.GetBoolean(KEY, false);
				}
				catch (Exception ex)
				{
					// Error accessing to scanweges
					Alnotor.Log.Write("IsScanWedgeEnabled", ex);
					return false;
				}
			}
		}

		class TriggerBroadcastReceiver : BroadcastReceiver
		{
			JanamScanner _scanner;

			public override void OnReceive(Context context, Intent intent)
			{
				// Reacts only to the two actions registered in _registerTriggerReciever.
				// StartScanning still does nothing while the scanner is turned off.
				if (intent.Action == JanamScanner.ACTION_DEVICE_TRIGGER_DOWN)
				{
					_scanner.StartScanning();
				}

				if (intent.Action == JanamScanner.ACTION_DEVICE_TRIGGER_UP)
				{
					_scanner.StopScanning();
				}
			}

			public TriggerBroadcastReceiver(JanamScanner scanner)
			{
				_scanner = scanner;
			}
		}
	}
}
