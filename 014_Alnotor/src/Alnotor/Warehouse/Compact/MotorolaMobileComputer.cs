/*
 * Supplies the mobile-computer implementation for one family of Android handhelds. It builds a
 * device identifier from raw OEM radio requests, reports keypad capabilities by model, and owns a
 * barcode scanner and a Bluetooth interface. MotorolaScanner turns configured hardware keys into
 * start and stop calls on MotorolaScannerController. The controller opens and releases the Scanner
 * as the owner form's activity is created, resumed, paused and destroyed, and sends decoded labels
 * back through the OnBarcode callback. After each open it applies a per-index configuration file,
 * and it disables the built-in scanner input plugin whenever the screen turns on.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Android.Util;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Warehouse.Compact
{
	// Класс реализации MotorolaMobileComputer для Motorola TC55
	public class MotorolaMobileComputer : MobileComputer
	{
		private MotorolaScanner _scanner = null;
		private BluetoothInterface _bluetooth = null;

		/// <summary>
		/// Eight ASCII bytes that CreateBuffer writes at the start of every OEM request buffer.
		/// </summary>
		private static byte[] _arrQUALCOMM = System.Text.Encoding.UTF8.GetBytes ("QUALCOMM");
		/// <summary>
		/// Cached identifier. Once it is non-empty, GetTC55DeviceId returns it without new radio
		/// requests. The failure path never sets it, so a failed attempt is retried on the next
		/// call.
		/// </summary>
		private string _strSerial = null;

		public override BarcodeScanner Scanner {
			get { return _scanner; }
		}

		public override BluetoothInterface Bluetooth {
			get { return _bluetooth; }
		}

		public MotorolaMobileComputer ()
		{
			// If the value is missing or not "true"/"false", TryParse leaves fDebug false.
			bool fDebug = false; bool.TryParse (MainApp.Configuration ["android"] ["debug"], out fDebug);
            _scanner = new MotorolaScanner(fDebug);
			_bluetooth = new BluetoothInterface ();
		}

		public override bool HasArrows {
			get {
				// Only this model string forces arrow keys and a numeric keyboard; every other
				// model defers to the base class.
				if (Android.OS.Build.Model == "MC32N0")
					return true;
				return base.HasArrows;
			}
		}

		public override bool HasNumericKeyboard {
			get {
				if (Android.OS.Build.Model == "MC32N0")
					return true;
				return base.HasNumericKeyboard;
			}
		}

		protected override string GetModelAndCode ()
		{
			// Only this model uses the OEM radio path; other models keep the base identifier.
			if (Android.OS.Build.Model == "TC55")
				return GetTC55DeviceId ();

			return base.GetModelAndCode ();
		}

		private string GetTC55DeviceId ()
		{
			IntPtr handleParamBuf = IntPtr.Zero;
			IntPtr handleResultBuf = IntPtr.Zero;

			if (!string.IsNullOrEmpty (_strSerial))
				return _strSerial;

			try {

                Java.Lang.Object telephonyService = (Java.Lang.Object)TelephonyManager.FromContext(Alnotor.Common.Context);
				// Looks up the hidden getITelephony method by name and JNI signature. If the
				// platform lacks it, GetMethodID throws and the catch block falls back to the base
				// identifier.
				IntPtr methodTelephoneMgr = Android.Runtime.JNIEnv.GetMethodID(telephonyService.Class.Handle, "getITelephony", "()Lcom/android/internal/telephony/ITelephony;");
				Java.Lang.Object iTelephonyObj = new Java.Lang.Object(Android.Runtime.JNIEnv.CallObjectMethod (telephonyService.Handle, methodTelephoneMgr), JniHandleOwnership.TransferLocalRef);
				// The raw request takes a request byte array and a response byte array. It returns
				// an int, which the code below uses as the count of valid response bytes.
				IntPtr methodSendOemRilRequestRaw = Android.Runtime.JNIEnv.GetMethodID (iTelephonyObj.Class.Handle, "sendOemRilRequestRaw", "([B[B)I");

				const int OemHookInfoBufferId = 8502;
				const int OemHookSerialNumberBufferId = 8503;

				byte[] arrayUint = new byte[20];

                const int nMaxLength = 2048;
                // The 2048-byte managed buffer is copied into a new Java array that the radio call
                // can fill.
                byte[] arrayResultBuf = new byte[nMaxLength];
				handleResultBuf = Android.Runtime.JNIEnv.NewArray (arrayResultBuf);

				// The first request uses the info buffer id, so the result holds the first part of
				// the identifier.
				handleParamBuf = CreateBuffer(OemHookInfoBufferId, 20);
				JValue[] values = {
					new JValue (handleParamBuf),
					new JValue (handleResultBuf) };
				
				// If the call returns a negative count, ASCII.GetString throws, and control lands
				// in the catch block with the fallback identifier.
				int nReturn = Android.Runtime.JNIEnv.CallIntMethod (iTelephonyObj.Handle, methodSendOemRilRequestRaw, values);
				
				// Wrapping the handle with TransferLocalRef hands the local reference to the
				// wrapper, and ToArray copies the filled bytes back to managed memory.
				Java.Lang.Object oReturn = new Java.Lang.Object (handleResultBuf, JniHandleOwnership.TransferLocalRef);
				arrayResultBuf = oReturn.ToArray<byte> ();
				string strDevId = System.Text.Encoding.ASCII.GetString (arrayResultBuf, 0, nReturn);

				if (handleParamBuf != IntPtr.Zero) {
					Android.Runtime.JNIEnv.DeleteLocalRef (handleParamBuf);
					handleParamBuf = IntPtr.Zero;
				}

				// Получить серийный номер
				handleResultBuf = Android.Runtime.JNIEnv.NewArray (arrayResultBuf);
				// The second request asks for the serial number buffer id. Its result array is
				// created from the bytes copied from the first response, and its ASCII text is
				// appended to the first part.
				handleParamBuf = CreateBuffer (OemHookSerialNumberBufferId, 20);
				values = new JValue[] {
					new JValue (handleParamBuf),
					new JValue (handleResultBuf) };

				nReturn = Android.Runtime.JNIEnv.CallIntMethod (iTelephonyObj.Handle, methodSendOemRilRequestRaw, values);

				oReturn = new Java.Lang.Object (handleResultBuf, JniHandleOwnership.TransferLocalRef);
				arrayResultBuf = oReturn.ToArray<byte> ();

				strDevId += System.Text.Encoding.ASCII.GetString (arrayResultBuf, 0, nReturn);

				if (handleParamBuf != IntPtr.Zero) {
					Android.Runtime.JNIEnv.DeleteLocalRef (handleParamBuf);
					handleParamBuf = IntPtr.Zero;
				}

				// Worked case: parts "X1 " and "77\0\0" give "TC55-X1 77\0\0". Trim() leaves it,
				// because NUL is not whitespace. Trim(NUL) gives "TC55-X1 77", and Replace gives
				// "TC55-X177". NULs inside the string are not removed.
				strDevId = Android.OS.Build.Model + "-" + strDevId;
				strDevId = strDevId.Trim ();
				strDevId = strDevId.Trim (new char [] { (char) 0 });
				strDevId = strDevId.Replace (" ", "");

				_strSerial = strDevId;
				return _strSerial;

			} catch(Exception x) {
				// Any failure is logged and answered with base.GetDeviceId(), not
				// base.GetModelAndCode(). The cache stays empty.
				Alnotor.Log.Write ("GetTC55DeviceId", x);
				return base.GetDeviceId();
			} finally {
				// Releases the request buffer if an exception came between its creation and its
				// explicit release above.
				if (handleParamBuf != IntPtr.Zero) {
					Android.Runtime.JNIEnv.DeleteLocalRef (handleParamBuf);
				}
			}

		}

		/// <summary>
		/// Builds the request header in native byte order: the eight signature bytes, then two
		/// fixed ints, then the request id. That fills 20 bytes, so an nSize below 20 makes a Put
		/// throw. It returns a JNI local reference to a new Java byte array, which the caller must
		/// delete.
		/// </summary>
		private IntPtr CreateBuffer (int nParam, int nSize)
		{
			
			byte[] oemHookParamBuf = new byte[nSize];
			Java.Nio.ByteBuffer byteBuffer = Java.Nio.ByteBuffer.Allocate(nSize).Order(Java.Nio.ByteOrder.NativeOrder());
			byteBuffer.Put(_arrQUALCOMM);
			byteBuffer.PutInt(524289);
			byteBuffer.PutInt(4);
			byteBuffer.PutInt(nParam);
			// Rewinds to the start so Get copies the whole header into the managed array.
			byteBuffer.Position(0);
			byteBuffer.Get(oemHookParamBuf);
			IntPtr handleParamBuf = Android.Runtime.JNIEnv.NewArray (oemHookParamBuf);

			return handleParamBuf;
		}

		/// <summary>
		/// Disposes the scanner first, then the Bluetooth interface, then the base object.
		/// </summary>
		public override void Dispose ()
		{
			if (_scanner != null) {
				_scanner.Dispose ();
				_scanner = null;
			}

			if (_bluetooth != null)
				_bluetooth.Dispose ();
			
			base.Dispose ();
		}
	}

	class MotorolaScanner : BarcodeScanner
	{
		private bool _fDebug;
		private MotorolaScannerController _scannerControl;

		/// <summary>
		/// Filled from the comma-separated "scanKey" setting. Names that do not parse as Keycode
		/// are skipped, so "ButtonL1, Foo" yields only ButtonL1.
		/// </summary>
		private List<Keycode> _listScanKeys = new List<Keycode>();
		/// <summary>
		/// True until a scan key goes down. Auto-repeated key-down events then cannot restart
		/// scanning until a key-up sets it back.
		/// </summary>
		private bool _fKeyRelease = true;
		private bool _fTurnedOn = false;

		public MotorolaScanner (bool fDebug)
		{
			_fDebug = fDebug;

            Keycode code;
            foreach (string str in MainApp.Configuration["android"]["scanKey"].Split(','))
            {
                if (Enum.TryParse<Keycode>(str.Trim(), out code))
                {
                    _listScanKeys.Add(code);
                }
            }
		
            // Отдельный класс для работы со сканером
            _scannerControl = new MotorolaScannerController(_fDebug, OnBarcode);
        }

		protected override void OnGlobalKeyDown (object sender, View.KeyEventArgs e)
		{

			// While the scanner is turned off, key-downs pass through unhandled. Key-ups are not
			// gated by this flag and still stop scanning.
			if (!_fTurnedOn)
				return;

			// Эмуляция кнопки сканирования на кнопке с кодом 65535
			if (e.KeyCode == (Keycode) 65535) {
				
				// This code acts as a toggle: it stops an active scan, or enables the scanner if
				// needed and starts one. It then falls through to the scan-key check.
				if (_scannerControl.IsScanning) {
					_scannerControl.StopScanning ();
				} else {
					if (!_scannerControl.IsEnabled)
						_scannerControl.Enable ();
					_scannerControl.StartScanning ();
				}

				e.Handled = true;
			}

			if (!_listScanKeys.Contains(e.KeyCode))
				return;
			
			// Scan keys are consumed even when scanning is already running, so the focused view
			// never receives them.
			e.Handled = true;

			if (_scannerControl.IsScanning)
				return;

			if (!_fKeyRelease)
				return;

			if (!_scannerControl.IsEnabled)
				_scannerControl.Enable ();

			_scannerControl.StartScanning ();
			_fKeyRelease = false;
		}

		/// <summary>
		/// Any configured scan key releases the latch and stops scanning, even if another scan key
		/// is still held.
		/// </summary>
		protected override void OnGlobalKeyUp (object sender, View.KeyEventArgs e)
		{
			if(!_listScanKeys.Contains(e.KeyCode))
				return;
			
			e.Handled = true;

			_fKeyRelease = true;
			_scannerControl.StopScanning ();
		}

		protected override void TurnOnInternal ()
		{
			_fTurnedOn = true;
		}

		protected override void TurnOffInternal ()
		{
            _fTurnedOn = false;
		}

		public override bool IsTurnedOn {
			get {
				return _fTurnedOn;
			}
		}

		public override bool IsSettingsAvailable {
			get {
				return true;
			}
		}

		public override void ShowSettings ()
		{
			_scannerControl.ShowSettings ();
		}

		/// <summary>
		/// Called through the callback passed to the controller. The base class's after-scan
		/// handling runs before the scan is reported.
		/// </summary>
		public void OnBarcode (string strLabelType, string strBarcode)
		{
			TurnOffAfterSuccessScan ();
            OnScan(strBarcode, Barcode2BarcodeType(strLabelType));
		}

		private BarcodeType Barcode2BarcodeType(string value)
		{
			// Only this label type maps to GS1; every other label type is reported as UNDEFINED.
			if (value == "LABEL-TYPE-EAN128")
				return BarcodeType.GS1;

			return BarcodeType.UNDEFINED;
		}

		public override void Dispose ()
		{
			if (_scannerControl != null) {
				_scannerControl.Dispose ();
				_scannerControl = null;
			}

			base.Dispose ();
		}
	}

	/// <summary>
	/// Forwards only SCREEN_ON broadcasts, and does nothing if no callback was given.
	/// </summary>
	class ScreenReceiver : BroadcastReceiver
	{
		private OnScreenOnCallback _onScreenOnCallback;

		public ScreenReceiver (OnScreenOnCallback onScreenOnCallback)
		{
			_onScreenOnCallback = onScreenOnCallback;
		}

		public override void OnReceive (Context context, Intent intent)
		{

			if (intent.Action == "android.intent.action.SCREEN_ON") {
				if (_onScreenOnCallback != null)
					_onScreenOnCallback ();
			}
		}
	}

	class MotorolaScannerController : Java.Lang.Object
	{
		private bool _fDebug;
		private Scanner _scanner;

		private const int _nRequestCode = 1;
		private Parameters _parameters;
		private const string _strScannerIndexKey = "scannerIndex";
		private const string _strConfigPathKey = "configPath";
		/// <summary>
		/// Stays 0 if neither selection loop finds a match.
		/// </summary>
		private int _nScannerIndex;
		private const string strConfigFileName = "MotorolaScanner";
		private const string strConfigFileExt = ".cfg";

		public bool IsScanning {
			get { return _scanner.IsScanning; }
		}

		public bool IsEnabled {
			get { return _scanner.IsEnabled; }
		}

        /// <summary>
        /// Manual-reset event that makes OpenScanner wait until the UI-thread open attempt
        /// finishes, whether it succeeds or fails.
        /// </summary>
        private System.Threading.EventWaitHandle _waitScannerOpen = new System.Threading.EventWaitHandle(false, EventResetMode.ManualReset);

		private OnBarcodeCallback _onBarcode;

		public MotorolaScannerController (bool fDebug, OnBarcodeCallback onBarcode, int nIndex)
		{
			_nScannerIndex = nIndex;
			Initialize (fDebug, onBarcode);
		}

		public MotorolaScannerController (bool fDebug, OnBarcodeCallback onBarcode)
		{
			// Chooses the first default scanner that is not Bluetooth, otherwise the first
			// non-Bluetooth one. Example: with [0: Bluetooth default, 1: internal non-default],
			// the first loop rejects both and the second loop picks 1.
			int numberOfScanners = Scanner.GetNumberOfScanners();
			bool foundIndex = false;
			for (int i = 0; i < numberOfScanners; i++)
			{
				ScannerInfo si = Scanner.GetScannerInfo(i);
				if (si.IsDefaultScanner && !IsBluetoothScanner(si)) {
					_nScannerIndex = i;
					foundIndex = true;
					break;
				}
			}
			if (!foundIndex) {
				for (int i = 0; i < numberOfScanners; i++) {
					ScannerInfo si = Scanner.GetScannerInfo (i);
					if (!IsBluetoothScanner (si)) {
						_nScannerIndex = i;
						foundIndex = true;
						break;
					}
				}
			}
			Initialize (fDebug, onBarcode);
		}

		private bool IsBluetoothScanner(ScannerInfo si)
		{
			// A scanner with an empty friendly name is treated as not Bluetooth. Otherwise the
			// check is a case-insensitive substring match.
			if (String.IsNullOrEmpty (si.FriendlyName))
				return false;
			return si.FriendlyName.ToLower ().Contains ("bluetooth");
		}

		private void Initialize (bool fDebug, OnBarcodeCallback onBarcode)
		{
			_fDebug = fDebug;
			_onBarcode = onBarcode;
			// Ties the scanner's lifetime to the owner activity. Dispose removes these same
			// handlers.
			CompactForms.FormStack.OwnerForm.OnActivityCreateEvent += OwnerForm_OnActivityCreateEvent;
			CompactForms.FormStack.OwnerForm.OnActivityStartEvent += OwnerForm_OnActivityStartEvent;
			CompactForms.FormStack.OwnerForm.OnActivityResumeEvent += OwnerForm_OnActivityResumeEvent;
			CompactForms.FormStack.OwnerForm.OnActivityPauseEvent += OwnerForm_OnActivityPauseEvent;
			CompactForms.FormStack.OwnerForm.OnActivityDestroyEvent += OwnerForm_OnActivityDestroyEvent;
			CompactForms.FormStack.OwnerForm.OnActivityResultEvent += OwnerForm_OnActivityResultEvent;

			// Calls OnScreenOn immediately as well, so the plugin is disabled before the first
			// open below.
			ScreenReceiver receiver = new ScreenReceiver(OnScreenOn);
			IntentFilter filter = new IntentFilter("android.intent.action.SCREEN_ON");
			Alnotor.Common.Context.RegisterReceiver(receiver, filter);
			OnScreenOn();

			// Принудительно открыть сканнер
			OpenScanner ();
		}

		private void OnScreenOn()
		{
			// Отключаем встроенный плагин DataWedge, он в режиме /system/... продолжает работать и после перезагрузки
			Intent i = new Intent ("com.motorolasolutions.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN");
			// Broadcasts a request to the scanner input plugin to disable itself.
			i.PutExtra ("com.motorolasolutions.emdk.datawedge.api.EXTRA_PARAMETER", "DISABLE_PLUGIN");
			Alnotor.Common.Context.SendBroadcast (i);
		}

		private void OwnerForm_OnActivityCreateEvent(object sender, EventArgs e)
		{
			OpenScanner ();
		}

		private void OwnerForm_OnActivityStartEvent(object sender, EventArgs e)
		{
			OpenScanner ();
		}

		private void OwnerForm_OnActivityResumeEvent(object sender, EventArgs e)
		{
			OpenScanner ();
		}

		/// <summary>
		/// Pause and destroy release the scanner and set it to null. Create, start and resume
		/// reopen it, and each open reloads parameters.
		/// </summary>
		private void OwnerForm_OnActivityPauseEvent(object sender, EventArgs e)
		{
			CloseScanner ();
		}

		private void OwnerForm_OnActivityDestroyEvent(object sender, EventArgs e)
        {
			CloseScanner ();
		}

		void OwnerForm_OnActivityResultEvent (object sender, ActivityResultEventArgs e)
		{
            // Handles only results of the request started by ShowSettings. A new index is used the
            // next time OpenScanner has to create a scanner, for example on resume after a pause
            // closed it.
            if (e.RequestCode != _nRequestCode)
				return;

            if (e.ResultCode == Android.App.Result.Ok)
            {
                _nScannerIndex = e.Data.Extras.GetInt(_strScannerIndexKey);

            }
            else if (e.ResultCode >= Android.App.Result.FirstUser)
            {
                Log.Write("ScannerPreferenceActivity returned error: " + e.ResultCode.ToString());
            }
		}

		private void OpenScanner ()
		{
			// Reset comes before dispatch. Both paths inside the delegate call Set, so the WaitOne
			// below is released even when opening throws.
			_waitScannerOpen.Reset();
			CompactForms.FormStack.InvokeIfNeeded (() => {
				try {
                    if (_scanner == null)
                    {
						_scanner = Scanner.Open(Alnotor.Common.Context, _nScannerIndex, _fDebug, _onBarcode);
					}

					// Runs even when the scanner already existed, so file settings are reapplied
					// on every open.
					LoadParameters ();
					_waitScannerOpen.Set ();
				} catch(Exception x) {
					Log.Write ("OpenScanner", x);
					_waitScannerOpen.Set ();
				}
			}, false);
			_waitScannerOpen.WaitOne ();
		}

		/// <summary>
		/// Stops, then disables, then releases. Clearing the field makes the next OpenScanner
		/// create a fresh scanner.
		/// </summary>
		private void CloseScanner ()
		{
			if (_scanner != null) {
				StopScanning ();
				Disable ();
				_scanner.Release ();
				_scanner = null;
			}
		}

		public void Enable ()
		{
			// If no scanner is open, this does nothing.
			try {
				if(_scanner != null)
					_scanner.Enable ();
			} catch {
				// Не знаю почему, в случае TC55/TCX4837 иногда возникает ошибка android.os.DeadObjectException при
				// попытке включить сканнер (но срабатывает не всегда - то есть иногда Enable вызывается нормально)
				// Поэтому если это случилось, то пытаемся перезапустить сканнер и пробуем снова
				// После перезапуска сканнера, в нем почему-то сбрасываются настройки - поэтому мы перечитываем их заново
				RestartScanner ();
				// The retry is made once. A second failure is logged.
				try {
					if (_scanner != null)
						_scanner.Enable ();
				} catch (Exception e) {
					Log.Write ("Enable", e);
				}
			}
		}

		public void Disable ()
        {
			try
            {
				if(_scanner != null)
					_scanner.Disable ();
			}
            catch (Exception e)
            {
				Log.Write ("Disable", e);
			}
		}

		public void StartScanning ()
        {
			try {
				if (_scanner != null)
					_scanner.StartScanning ();
			} catch {
				// Не знаю почему, в случае TC55/TCX4837 иногда возникает ошибка android.os.DeadObjectException при
				// попытке включить сканнер (но срабатывает не всегда - то есть иногда Enable вызывается нормально)
				// Поэтому если это случилось, то пытаемся перезапустить сканнер и пробуем снова
				// После перезапуска сканнера, в нем почему-то сбрасываются настройки - поэтому мы перечитываем их заново
				RestartScanner ();
				// The restart's CloseScanner disabled the scanner, so it must be enabled again
				// before the retry.
				Enable ();
				try {
					if (_scanner != null)
						_scanner.StartScanning ();
				} catch (Exception e) {
					Log.Write ("StartScanning", e);
				}
			}
		}

		public void StopScanning ()
        {
			try {
				if (_scanner != null)
					_scanner.StopScanning ();
			} catch(Exception e) {
				Log.Write ("StopScanning", e);
			}
		}

		public void ShowSettings ()
		{
            // Passes the current index and the configuration folder to the settings activity. Its
            // result comes back through OwnerForm_OnActivityResultEvent with request code 1.
            Intent i = new Intent(Alnotor.Common.Context, typeof(ScannerPreferenceActivity));

            i.PutExtra(_strScannerIndexKey, _nScannerIndex);
			i.PutExtra (_strConfigPathKey, PathConfiguration.MainPath);
            ((Android.App.Activity)FormStack.OwnerForm).StartActivityForResult(i, _nRequestCode);
		}

		public void ReloadParameters ()
		{
			LoadParameters ();
		}

		/// <summary>
		/// Closes the scanner, disables the plugin again, waits 250 ms, then reopens, which also
		/// reloads parameters.
		/// </summary>
		private void RestartScanner ()
		{
			CloseScanner ();
			OnScreenOn ();
			Thread.Sleep (250);
			OpenScanner ();
		}

		private void LoadParameters ()
		{
			_parameters = _scanner.GetCurrentParameters ();

			// For index 1 the file is "MotorolaScanner_1.cfg" in the main configuration folder. If
			// the file is missing, the scanner keeps its current parameters.
			string strFile = System.IO.Path.Combine (PathConfiguration.MainPath, strConfigFileName + "_" + _nScannerIndex.ToString () + strConfigFileExt);
			if (!System.IO.File.Exists (strFile))
				return;

            using (StreamReader reader = new StreamReader(strFile))
            {
                string line = null;
                while ((line = reader.ReadLine()) != null)
                {
                    // Lines have the form "key:value". Lines without a colon or with unsupported
                    // keys are skipped. A value that itself contains ':' keeps only the text
                    // before the second colon.
                    string[] keyValue = line.Split(':');

                    if (keyValue.Length > 1 && _parameters.IsParameterSupported(keyValue[0]))
                    {
                        _parameters.SetValueAsString(keyValue[0], keyValue[1]);
                    }
                }
            }
		
            _scanner.SetParameters(_parameters);
		}

		/// <summary>
		/// The finalizer takes the same path as Dispose: it closes the scanner and unsubscribes the
		/// lifecycle handlers.
		/// </summary>
		~MotorolaScannerController ()
		{
			Dispose (false);
		}

		protected override void Dispose (bool disposing)
		{
			CloseScanner ();
			CompactForms.FormStack.OwnerForm.OnActivityCreateEvent -= OwnerForm_OnActivityCreateEvent;
			CompactForms.FormStack.OwnerForm.OnActivityStartEvent -= OwnerForm_OnActivityStartEvent;
			CompactForms.FormStack.OwnerForm.OnActivityResumeEvent -= OwnerForm_OnActivityResumeEvent;
			CompactForms.FormStack.OwnerForm.OnActivityPauseEvent -= OwnerForm_OnActivityPauseEvent;
			CompactForms.FormStack.OwnerForm.OnActivityDestroyEvent -= OwnerForm_OnActivityDestroyEvent;
			CompactForms.FormStack.OwnerForm.OnActivityResultEvent -= OwnerForm_OnActivityResultEvent;

			base.Dispose (disposing);
		}
	}

    /// <summary>
    /// The static constructor runs on first use of Loader or LoadClass. It builds one
    /// DexClassLoader over the two colon-separated system jars, with output in the app's private
    /// "dex" folder and the app's class loader as parent.
    /// </summary>
    static class ScannerLoader
    {
        private const string _strJars =
            "/system/framework/com.motorolasolutions.adc.usbscanner.jar:" +
            "/system/framework/com.motorolasolutions.scanner.jar";

        private static Dalvik.SystemInterop.DexClassLoader _classLoader;
        public static Dalvik.SystemInterop.DexClassLoader Loader { get { return _classLoader; } }

        static ScannerLoader ()
        {
            var dir = Alnotor.Common.Context.GetDir ("dex", FileCreationMode.Private);
			_classLoader = new Dalvik.SystemInterop.DexClassLoader (_strJars, dir.AbsolutePath, null, Alnotor.Common.Context.ClassLoader);
			if (_classLoader == null) {
				Log.Write ("ScannerLoader failed");
			}
				
		}

		public static Java.Lang.Class LoadClass (string strClassName)
		{
			// Throws if the named class is not found in the jars or in the parent loader.
			return _classLoader.LoadClass (strClassName);
		}
	}
}
