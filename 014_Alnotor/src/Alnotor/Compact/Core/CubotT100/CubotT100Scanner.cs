/*
 * Drives the device's scanner service through broadcast intents. It sends commands for trigger
 * keys, output mode, symbology switches and saving or loading settings, and a nested receiver
 * passes each decoded barcode to OnBarcode. The constructor fixes the order of setup: it asks the
 * service to write out its preferences XML to learn which engine is fitted, then applies first-run
 * symbologies, disables the triggers, selects broadcast output, registers the receiver and
 * snapshots the settings file as the default copy. Symbology commands take one of two formats
 * chosen by the detected engine. Backup, restore and defaults all copy the service's settings file
 * and then ask the service to reload it.
 */
using Android.App;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using Alnotor.Compact.Core.SmartLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;

namespace Alnotor.Compact.Core.CubotT100
{
	public class CubotT100Scanner : BarcodeScanner
	{
		/// <summary>
		/// Set by TurnOnInternal and cleared by TurnOffInternal. Both toggles check it first, so
		/// repeated calls send no duplicate trigger broadcasts.
		/// </summary>
		private bool _isEnabled;

		private Context _context;
		private CubotT100ScannerBrodcastReceiver _receiver;

		/// <summary>
		/// These key codes are switched together by SetTriggerStates. The first entry is also the
		/// key code that ToggleSoftTrigger sends.
		/// </summary>
		private static int[] TRIGGER_KEYS = { 301, 133, 27, 80 };

		/// <summary>
		/// Set once in the constructor by DetermineScannerType. It selects which command format
		/// every symbology method uses.
		/// </summary>
		private ScannerType _scannerType;

		private Dictionary<BarcodeType, bool> _backupStates = new Dictionary<BarcodeType, bool>();

		public CubotT100Scanner(Context context)
		{
			_context = context;
			// This must run first, because every later symbology command branches on the engine
			// type found here.
			DetermineScannerType();
			EnableFirstRunDefaults();
			_receiver = new CubotT100ScannerBrodcastReceiver(this);

			// The triggers start disabled, so nothing is scanned until TurnOnInternal enables
			// them.
			SetTriggerStates(false);
			SetBroadcastOutputType();
			RegisterReceiver();
			// Taken after all startup commands, so the default copy includes the first-run
			// symbology changes.
			SaveDefaultSettings();
		}

		public override bool IsTurnedOn
		{
			get
			{
				return _isEnabled;
			}
		}

		protected override void TurnOnInternal()
		{
			if (!_isEnabled)
			{
				_isEnabled = true;

				SetTriggerStates(true);
			}
		}

		protected override void TurnOffInternal()
		{
			if (_isEnabled)
			{
				SetTriggerStates(false);
				_isEnabled = false;
			}
		}

		/// <summary>
		/// Called from the receiver for each decode broadcast. TurnOffAfterSuccessScan runs before
		/// the scan is reported. A null or empty barcode is passed on unchanged; otherwise any
		/// trailing CR/LF is stripped.
		/// </summary>
		private void OnBarcode(string barcode, string barcodeType)
		{
			TurnOffAfterSuccessScan();

			//Очищаем, чтобы таблица соответствовала фактическому представлению, хотя по факту там не бывает переносов строк
			if (!string.IsNullOrEmpty(barcode))
				barcode = barcode.TrimEnd('\r', '\n');

			OnScan(barcode, GetBarcodeTypeFromInternal(barcodeType), true);
		}

		/// <summary>
		/// Only the three GS1-128/DataBar names map to EAN128, using an exact, case-sensitive
		/// match. Every other name, including null, yields NotRecognized.
		/// </summary>
		private BarcodeType GetBarcodeTypeFromInternal(string value)
		{
			if (value == InternalConst.EAN128_TYPE_NAME || value == InternalConst.EAN128_TYPE_NAME2 || value == InternalConst.GS1DATABAR_TYPE_NAME)
				return BarcodeType.EAN128;

			return BarcodeType.NotRecognized;
		}

		/// <summary>
		/// Asks the service to write its current preferences and waits 200 ms. It then overwrites
		/// the backup copy under MainPath, which has the same file name but lives in a different
		/// directory.
		/// </summary>
		public override void BackupSymbologySettings()
		{
			SaveSettingsToExternalStorage();
			File.Copy(GetSettingsFullFileName(), GetBackupSettingsFullFileName(), true);
		}

		/// <summary>
		/// Does nothing if no backup exists. Otherwise it copies the backup over the service's file
		/// and broadcasts a load so the service rereads it.
		/// </summary>
		public override void RestoreSymbologySettings()
		{
			if (File.Exists(GetBackupSettingsFullFileName()))
			{
				File.Copy(GetBackupSettingsFullFileName(), GetSettingsFullFileName(), true);
				LoadSettingsFromExternalStorage();
			}
		}

		/// <summary>
		/// On the SE4710 path, a negative code means the type is unsupported and is ignored, and an
		/// exclusive enable first disables each code in AllSymbologiesCodes one broadcast at a
		/// time. On the other path, codes of 0 or below are ignored, and an exclusive enable sends
		/// a single disable with the all-types code 0. Example: EnableBarcodeType(DataMatrix, true)
		/// on a non-SE4710 engine sends disable 0, enable 22 (MaxiCode), then enable 10.
		/// </summary>
		public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
		{
			if (_scannerType == ScannerType.SE4710)
			{
				int symb = InternalConstSE4710.GetInternalCodeByBarcodeType(type);

				if (symb < 0) return;

				if (enableOnlyThis)
				{
					SE4710SetAllStates(false);
				}
				EnableDisableSymbologyInternal(symb, true);
			}
			else
			{
				int symb = InternalConst.GetSymbologyCodeFromBarcodeType(type);

				if (symb <= 0)
					return;

				if (enableOnlyThis)
					EnableDisableSymbologyInternal(InternalConst.Type_Code_All, false);

				// Enabling DataMatrix also enables MaxiCode on this path, but enabling MaxiCode
				// alone leaves DataMatrix untouched.
				if (type == BarcodeType.DataMatrix)
					EnableDisableSymbologyInternal(InternalConst.GetSymbologyCodeFromBarcodeType(BarcodeType.MaxiCode), true);

				EnableDisableSymbologyInternal(symb, true);
			}
		}

		/// <summary>
		/// Mirrors EnableBarcodeType with the same code checks. Disabling DataMatrix on the
		/// non-SE4710 path also disables MaxiCode.
		/// </summary>
		public override void DisableBarcodeType(BarcodeType type)
		{
			if (_scannerType == ScannerType.SE4710)
			{
				int symb = InternalConstSE4710.GetInternalCodeByBarcodeType(type);

				if (symb < 0)
					return;

				EnableDisableSymbologyInternal(symb, false);
			}
			else
			{
				int symb = InternalConst.GetSymbologyCodeFromBarcodeType(type);

				if (symb <= 0)
					return;

				if (type == BarcodeType.DataMatrix)
					EnableDisableSymbologyInternal(InternalConst.GetSymbologyCodeFromBarcodeType(BarcodeType.MaxiCode), false);

				EnableDisableSymbologyInternal(symb, false);
			}
		}

		/// <summary>
		/// Restores the snapshot written by SaveDefaultSettings, either at construction or after
		/// the settings screen closes. If that file is missing, nothing changes.
		/// </summary>
		public override void EnableDefaultBarcodeTypes()
		{
			if (File.Exists(GetDefaultSettingsFullFileName()))
			{
				File.Copy(GetDefaultSettingsFullFileName(), GetSettingsFullFileName(), true);
				LoadSettingsFromExternalStorage();
			}
		}

		public override bool IsSettingsAvailable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The receiver is unregistered before the settings screen opens and registered again in
		/// the result handler. The handler is removed before it is added, so repeated calls leave a
		/// single subscription.
		/// </summary>
		public override void ShowSettings()
		{
			Intent intent = new Intent("xc.action.barcode_module_setting");

			//Полный беспредел, приходится реализовывать такую ересь
			DeregisterRecevier();
			AppPreferencesActivity.TheActivity.OnActivityResultEvent -= TheActivity_OnActivityResultEvent;
			AppPreferencesActivity.TheActivity.OnActivityResultEvent += TheActivity_OnActivityResultEvent;

			AppPreferencesActivity.TheActivity.StartActivityForResult(intent, 0);
		}
		/// <summary>
		/// Once the settings screen returns, decode broadcasts are received again and the edited
		/// settings become the new default snapshot.
		/// </summary>
		void TheActivity_OnActivityResultEvent(object sender, Alnotor.CompactForms.ActivityResultEventArgs e)
		{
			RegisterReceiver();
			SaveDefaultSettings();
		}

		public override bool ShowScanButton
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The "firstrun" preference is compared as a string with "false". Until it holds that
		/// value, the first-run symbologies are sent on every construction. Any exception is logged
		/// rather than thrown, so construction continues.
		/// </summary>
		private void EnableFirstRunDefaults()
		{
			try
			{
				Android.Content.ISharedPreferences sp = Android.Support.V7.Preferences.PreferenceManager.GetDefaultSharedPreferences(_context);

				if (sp.GetString("firstrun", "") == "false") //Запуск по умолчанию (не обязательно Boolean, может быть даже целое
					return;

				EnableFirstRunSymbologies();

				// The flag is written only after the symbologies are sent. If sending throws, the
				// work is repeated on the next construction.
				ISharedPreferencesEditor editor = sp.Edit();
				editor.PutString("firstrun", "false");
				editor.Commit();
			}
			catch (Exception ex)
			{
				//Любая системная ошибка здесь быть не должна, что-то пошло не так
				Log.Write("EnableFirstRunDefaults", ex, Log.LogType.Important);
			}
		}

		/// <summary>
		/// Only the SE4710 engine gets first-run changes; other engines are left as they are.
		/// </summary>
		private void EnableFirstRunSymbologies() //Эти штрихкоды при первом запуске должны при любом сканере работать так же, как и при старте на приложении  по умолчанию
		{
			//PDF
			//GDBLtd
			//GDBExp
			if (_scannerType == ScannerType.SE4710)
			{
				EnableDisableSymbologyInternal(338, true);
				EnableDisableSymbologyInternal(339, true);
				EnableDisableSymbologyInternal(340, true);

				// This intent is built by hand because EnableDisableSymbologyInternal can only
				// send the values "1" or "0".
				Intent i = new Intent();
				i.SetAction("com.xcheng.scanner.action.SEND_COMMAND");
				i.PutExtra("extra_parm", 16.ToString());
				i.PutExtra("extra_parm_value", "2"); //No Code on same symbol

				_context.SendBroadcast(i);
			}
		}

		private void SE4710SetAllStates(bool state)
		{
			foreach (var symb in InternalConstSE4710.AllSymbologiesCodes)
			{
				EnableDisableSymbologyInternal(symb, state);
			}
		}

		/// <summary>
		/// Starts from SE1800, requests a save, and polls for the settings file for up to 5000 ms.
		/// If the file appears, every string element is checked for the engine setting whose text
		/// equals SE4710, case-insensitively. A missing file, a parse error or an element without a
		/// name attribute leaves the type at SE1800.
		/// </summary>
		private void DetermineScannerType()
		{
			_scannerType = ScannerType.SE1800;
			SaveSettingsToExternalStorage();
			if (!WaitForFile(GetSettingsFullFileName(), 5000, SaveSettingsToExternalStorage))
			{
				Log.Write(LR.GetLog("Can't determine scanner type (no settings file). Use SE1800 by default."), Log.LogType.Important);
				return;
			}
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(GetSettingsFullFileName());

				var nodes = doc.SelectNodes("//string");

				_backupStates.Clear();
				foreach (XmlNode node in nodes)
				{
					if (string.Compare(node.Attributes["name"].Value, InternalConst.SCANNER_ENGINE_SETTING_NAME, true) == 0 && string.Compare(node.InnerText, InternalConst.SCANNER_SE4710_NAME, true) == 0)
					{
						_scannerType = ScannerType.SE4710;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write("DetermineScannerType", ex);
			}

			Log.Write("Обнаружен сканер: " + _scannerType.ToString(), Log.LogType.Info);
		}

		/// <summary>
		/// Checks for the file before sleeping, so a file that already exists costs no wait. The
		/// time spent in onIteration counts toward the timeout. Example: with a 5000 ms timeout and
		/// the save callback's 200 ms sleep, each round takes about 300 ms, giving about 18
		/// existence checks before it returns false.
		/// </summary>
		private bool WaitForFile(string filename, int timeout, Action onIteration)
		{
			DateTime start = DateTime.Now;
			while (true)
			{
				if (System.IO.File.Exists(filename)) return true;

				if ((DateTime.Now - start).TotalMilliseconds > timeout) break;
				System.Threading.Thread.Sleep(100);

				if (onIteration != null)
					onIteration();
			}

			return false;
		}

		/// <summary>
		/// Resolves to the external storage root, or to a fixed emulated-storage path when the
		/// storage state is not mounted.
		/// </summary>
		private string GetSettingsFullFileName()
		{
			string path = GetSettingsFileDir();
			return System.IO.Path.Combine(path, InternalConst.XML_FILE_NAME);
		}

		/// <summary>
		/// Backup and default copies both live under MainPath. The default copy differs only by its
		/// .default suffix.
		/// </summary>
		private string GetBackupSettingsFullFileName()
		{
			string path = PathConfiguration.MainPath;
			return System.IO.Path.Combine(path, InternalConst.XML_FILE_NAME);
		}

		private string GetDefaultSettingsFullFileName()
		{
			string path = PathConfiguration.MainPath;
			return System.IO.Path.Combine(path, InternalConst.XML_FILE_NAME + ".default");
		}

		private string GetSettingsFileDir()
		{
			return IsSdCardExist() ? (Android.OS.Environment.ExternalStorageDirectory.AbsolutePath) : ("/storage/emulated/0/");
		}

		private bool IsSdCardExist()
		{
			return Android.OS.Environment.ExternalStorageState == Android.OS.Environment.MediaMounted; // "mounted";
		}

		/// <summary>
		/// Sends the open or close action, always with the first trigger key code.
		/// </summary>
		private void ToggleSoftTrigger(bool down)
		{
			Intent i = new Intent();
			if (down)
				i.SetAction(InternalConst.ACTION_OPEN_SCAN);
			else
				i.SetAction(InternalConst.ACTION_CLOSE_SCAN);
			i.PutExtra(InternalConst.SCANKEY, TRIGGER_KEYS[0]);
			_context.SendBroadcast(i);
		}

		private void SaveDefaultSettings()
		{
			SaveSettingsToExternalStorage();
			if (File.Exists(GetSettingsFullFileName()))
				File.Copy(GetSettingsFullFileName(), GetDefaultSettingsFullFileName(), true);
		}

		/// <summary>
		/// SendBroadcast returns before receivers run. The fixed 200 ms sleep gives the service
		/// time to write the file before callers copy or read it.
		/// </summary>
		private void SaveSettingsToExternalStorage()
		{
			Intent i = new Intent();
			i.SetAction(InternalConst.ACTION_SAVE_SETTINGS);
			_context.SendBroadcast(i);

			Thread.Sleep(200);
		}

		/// <summary>
		/// Waits the same 200 ms, so the service can reload before the caller continues.
		/// </summary>
		private void LoadSettingsFromExternalStorage()
		{
			Intent i = new Intent();
			i.SetAction(InternalConst.ACTION_LOAD_SETTINGS);
			_context.SendBroadcast(i);

			Thread.Sleep(200);
		}

		private bool IsTriggerKey(int keyCode)
		{
			return Array.IndexOf(TRIGGER_KEYS, keyCode) >= 0;
		}

		/// <summary>
		/// Sends one broadcast per key, four in all.
		/// </summary>
		private void SetTriggerStates(bool enabled)
		{
			foreach (int item in TRIGGER_KEYS)
				SetTriggerState(item, enabled);
		}

		private void SetTriggerState(int keyCode, bool enabled)
		{
			Intent i = new Intent();
			i.SetAction(InternalConst.ACTION_CONTROL_TRIGGER);
			i.PutExtra(InternalConst.EXTRA_SCANKEY_CODE, keyCode);
			i.PutExtra(InternalConst.EXTRA_SCANKEY_STATE, enabled);
			_context.SendBroadcast(i);
		}

		/// <summary>
		/// Requests broadcast delivery of decoded data, which is the form the nested receiver
		/// listens for.
		/// </summary>
		private void SetBroadcastOutputType()
		{
			Intent i = new Intent();
			i.SetAction(InternalConst.ACTION_CONTROL_DATA_EVENT);
			i.PutExtra(InternalConst.EXTRA_DATA_EVENT, InternalConst.DATA_RECV_BROADCAST_EVENT);
			_context.SendBroadcast(i);
		}

		/// <summary>
		/// Uses one of two command formats. SE4710 takes the code as a string parameter with the
		/// value "1" or "0". Other engines get separate enable and disable actions, with the
		/// integer code in the scantype extra. Example: enabling code 26 on a non-SE4710 engine
		/// sends the enable action with scantype 26.
		/// </summary>
		private void EnableDisableSymbologyInternal(int symb, bool enabled)
		{
			Intent i = new Intent();
			if (_scannerType == ScannerType.SE4710)
			{
				i.SetAction("com.xcheng.scanner.action.SEND_COMMAND");
				i.PutExtra("extra_parm", symb.ToString());
				i.PutExtra("extra_parm_value", enabled ? "1" : "0");
			}
			else
			{
				if (enabled)
					i.SetAction(InternalConst.ACTION_ENABLE_TYPE);
				else
					i.SetAction(InternalConst.ACTION_DISABLE_TYPE);
				i.PutExtra(InternalConst.SCANTYPE, symb);
			}
			_context.SendBroadcast(i);
		}

		/// <summary>
		/// Listens only for the decode action. It is called in the constructor and again after the
		/// settings screen returns.
		/// </summary>
		private void RegisterReceiver()
		{
			_context.RegisterReceiver(_receiver, new IntentFilter(InternalConst.SCAN_DECODING_BROADCAST));
		}

		private void DeregisterRecevier()
		{
			_context.UnregisterReceiver(_receiver);
		}

		/// <summary>
		/// Holds the owning scanner and forwards the data and symbology-name extras of each decode
		/// broadcast. It rechecks the action, so any other intent is ignored.
		/// </summary>
		private class CubotT100ScannerBrodcastReceiver : BroadcastReceiver
		{
			private CubotT100Scanner _scanner;

			public CubotT100ScannerBrodcastReceiver(CubotT100Scanner scanner)
			{
				_scanner = scanner;
			}

			public override void OnReceive(Context context, Intent intent)
			{
				if (InternalConst.SCAN_DECODING_BROADCAST == intent.Action)
				{
					string barcode = intent.GetStringExtra(InternalConst.SCAN_DECODING_DATA);
					string barcodeType = intent.GetStringExtra(InternalConst.SCAN_SYMBOLOGY_TYPE);
					_scanner.OnBarcode(barcode, barcodeType);
				}
			}
		}
	}
}
