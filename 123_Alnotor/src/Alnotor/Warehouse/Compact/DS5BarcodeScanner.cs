/*
 * Drives the barcode engine of DS5 handheld collectors through the native Wrapper calls and passes
 * each decoded barcode to the BarcodeScanner base through OnScan. Initialisation opens the engine,
 * sets the scan sounds, registers a hidden ScannerMessageWindow as the target for results, and
 * hooks global key events, so pressing one of the watched keys starts a scan and releasing it
 * stops it. A result reaches OnScan only while the scanner is turned on, and each delivered scan
 * turns it off again, so callers call TurnOn once per wanted read. Symbology enable flags are
 * copied into dictionaries and later written back to the engine to restore or reset settings.
 */
namespace Alnotor.Warehouse.Compact
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Windows.Forms;
	using Alnotor.Barcoding;
	using Alnotor.CompactForms;
	using Microsoft.WindowsCE.Forms;
	using DSCommonAPI;
	using DSIC.Barcode;
	using Log = Alnotor.Log;
	using NativeMethods = Alnotor.NativeMethods;
	using BarcodeScanner = Alnotor.Barcoding.BarcodeScanner;
	using Message = Microsoft.WindowsCE.Forms.Message;

	#endregion

    /// <summary>
    /// Класс, описывающий сканер штрихкода, встроенный в коллекторы DS5
    /// </summary>
    public class DS5BarcodeScanner : BarcodeScanner
    {
		/// <summary>
		/// Gate for both scan delivery in WndProc and scan starts in KeyDown; set by TurnOn, and
		/// cleared by TurnOff and by each delivered scan.
		/// </summary>
		private bool _fTurnedOn;
		/// <inheritdoc />
		public override Boolean IsTurnedOn { get { return this._fTurnedOn; } }

		/// <summary>
		/// Hidden window whose handle is registered with DSBarcodeSetWindow; _verifyScanningWindow
		/// replaces it when IsWindow no longer recognises the handle, and _deinit disposes it.
		/// </summary>
		private ScannerMessageWindow _window;
		/// <summary>
		/// Makes _init and _deinit run only once each until the other runs; it is set at the end of
		/// _init even when DSBarcodeOpen or later setup calls fail, because those failures are only
		/// logged.
		/// </summary>
		private bool _inited;

		/// <summary>
		/// Storage for scanner settings
		/// </summary>
		private EventWaitHandle _startWaitingEnableEvent = new ManualResetEvent(false);
		/// <summary>
		/// Enable flags read back right after _init applies dflt_add_SymbStorage;
		/// EnableDefaultBarcodeTypes writes these back to the engine.
		/// </summary>
		private Dictionary<Wrapper.SYMBOLOGY, bool> dfltSymbStorage = new Dictionary<Wrapper.SYMBOLOGY, bool>();
		/// <summary>
		/// Filled by the public BackupSymbologySettings and written back by
		/// RestoreSymbologySettings; until a backup is taken it is empty and restoring does
		/// nothing.
		/// </summary>
		private Dictionary<Wrapper.SYMBOLOGY, bool> _symbStorage = new Dictionary<Wrapper.SYMBOLOGY, bool>();
		/// <summary>
		/// Filled once by the static constructor and applied by every _init before the default
		/// flags are read, so the four 2D symbologies it lists are requested on in the defaults.
		/// </summary>
		private static Dictionary<Wrapper.SYMBOLOGY, bool> dflt_add_SymbStorage = null;

		/// <summary>
		/// The name of the file to play when a barcode is scanned
		/// </summary>
		private const string _strScanSuccessWav = @"\Nand\ZalvaVik\MB_Barcode.wav";

		// Static properties
		private static Wrapper.SYMBOLOGY[] Supported1D_SE955 = { Wrapper.SYMBOLOGY.BC_CODABAR, Wrapper.SYMBOLOGY.BC_CODE128, Wrapper.SYMBOLOGY.BC_CODE39, Wrapper.SYMBOLOGY.BC_CODE93,
						   Wrapper.SYMBOLOGY.BC_EAN128, Wrapper.SYMBOLOGY.BC_EANUPC, Wrapper.SYMBOLOGY.BC_GS1_DATABAR,	Wrapper.SYMBOLOGY.BC_GS1_DATABAR_EXP, Wrapper.SYMBOLOGY.BC_GS1_DATABAR_LIM,
					       Wrapper.SYMBOLOGY.BC_I2OF5, Wrapper.SYMBOLOGY.BC_MATRIX_25, Wrapper.SYMBOLOGY.BC_MSI_PLESSEY, Wrapper.SYMBOLOGY.BC_S2OF5_IATA, Wrapper.SYMBOLOGY.BC_S2OF5_STANDARD,
						   Wrapper.SYMBOLOGY.BC_S2OF5_DL_IATA, Wrapper.SYMBOLOGY.BC_S2OF5_S_IATA, Wrapper.SYMBOLOGY.BC_S2OF5_INVERTED, Wrapper.SYMBOLOGY.BC_S2OF5_COMPUTER,
						   Wrapper.SYMBOLOGY.BC_S2OF5_NEW_IATA, Wrapper.SYMBOLOGY.BC_S2OF5_NUCC, Wrapper.SYMBOLOGY.BC_S2OF5_OLD_IATA, Wrapper.SYMBOLOGY.BC_S2OF5_HK_LOGISTICS,
						   Wrapper.SYMBOLOGY.BC_S2OF5_FANUC, Wrapper.SYMBOLOGY.BC_S2OF5_EU_LIQUORCODE, Wrapper.SYMBOLOGY.BC_UPCE0, Wrapper.SYMBOLOGY.BC_UPCE1,
						   Wrapper.SYMBOLOGY.BC_CODE11, Wrapper.SYMBOLOGY.BC_CODE32, Wrapper.SYMBOLOGY.BC_TRIOPTIC39 };

		static DS5BarcodeScanner()
		{
			Dictionary<Wrapper.SYMBOLOGY, bool> addStorage = new Dictionary<Wrapper.SYMBOLOGY, bool>();
			addStorage.Add(Wrapper.SYMBOLOGY.BC_AZTEC, true);
			addStorage.Add(Wrapper.SYMBOLOGY.BC_DATA_MATRIX, true);
			addStorage.Add(Wrapper.SYMBOLOGY.BC_MAXICODE, true);
			addStorage.Add(Wrapper.SYMBOLOGY.BC_QR_CODE, true);
			dflt_add_SymbStorage = addStorage;
		}

		public DS5BarcodeScanner()
		{
			// Initialisation happens at construction, so StartScannerModule has an effect only
			// after StopScannerModule or Dispose has run _deinit.
			this._init();
		}

		[DllImport("coredll.dll")]
		public static extern Int32 IsWindow(IntPtr hWnd);

		/// <summary>
		/// Implements the message handler
		/// </summary>
		private class ScannerMessageWindow : MessageWindow
		{
			private DS5BarcodeScanner _scanner;

			public ScannerMessageWindow(DS5BarcodeScanner scanner)
			{
				this._scanner = scanner;
			}

			protected override void WndProc(ref Message msg)
			{
				switch (msg.Msg)
				{
					// Message 1124 carries a result: the wrapper converts WParam to a symbology,
					// and LParam points to the decoded text as a Unicode string.
					case 1124:
						if (this._scanner._fTurnedOn)
						{
							Wrapper.SYMBOLOGY symbology;
							Wrapper.DSBarcodeGetSymbologyFromMsgWParam(msg.WParam, out symbology);

							String barcodeValue = Marshal.PtrToStringUni(msg.LParam);

							// Because the scanner is turned off before OnScan, later result
							// messages are dropped until a handler calls TurnOn again; TurnOff
							// also stops a scan started by a held key.
							_scanner.TurnOff();

							var barcodeType = GetBarcodeType(symbology);

							this._scanner.OnScan(barcodeValue, barcodeType);
						}
						break;
					// Message 1125 is received and passed on without any action here.
					case 1125:
						break;
				}
				// Every message, handled or not, still goes to the base MessageWindow procedure.
				base.WndProc(ref msg);
			}

			/// <summary>
			/// Maps ten symbologies to BarcodeType values; every other symbology, BC_CODE128 for
			/// example, yields INVALID, and that is what OnScan receives for it.
			/// </summary>
			internal static BarcodeType GetBarcodeType(Wrapper.SYMBOLOGY symbology)
			{
				if (symbology == Wrapper.SYMBOLOGY.BC_S2OF5_IATA)
					return BarcodeType.IATATwoOfFive;
				if (symbology == Wrapper.SYMBOLOGY.BC_I2OF5)
					return BarcodeType.InterleavedTwoOfFive;
				if (symbology == Wrapper.SYMBOLOGY.BC_PDF417)
					return BarcodeType.PDF417;
				if (symbology == Wrapper.SYMBOLOGY.BC_MICRO_PDF)
					return BarcodeType.MicroPDF417;
				if (symbology == Wrapper.SYMBOLOGY.BC_POSTAL_JAPAN)
				    return BarcodeType.JapanPost;
				if (symbology == Wrapper.SYMBOLOGY.BC_MATRIX_25)
					return BarcodeType.IndustrialTwoOfFive;
				if (symbology == Wrapper.SYMBOLOGY.BC_AZTEC)
					return BarcodeType.BorderlessMatrix;
				if (symbology == Wrapper.SYMBOLOGY.BC_DATA_MATRIX)
					return BarcodeType.DataMatrix;
				if (symbology == Wrapper.SYMBOLOGY.BC_MAXICODE)
					return BarcodeType.MaxiCode;
				if (symbology == Wrapper.SYMBOLOGY.BC_QR_CODE)
					return BarcodeType.QRCode;
				return BarcodeType.INVALID;
			}
		}

		/// <inheritdoc />
		public override void TurnOn()
		{
			// Devices freeze if we are using window that was closed.
			// The repeat scanning is possible even after exiting the form.
			// We create a new scanning window if the previous one is not valid.
			_verifyScanningWindow();
			this._fTurnedOn = true;
		}

		/// <inheritdoc />
		public override void TurnOff()
		{
			this._fTurnedOn = false;
			// DSBarcodeScanStop is sent only when KeyDown started a scan, and clearing
			// _triggerPressed lets the next key press start another.
			if (this._triggerPressed)
			{
				this._triggerPressed = false;
				Wrapper.DSBarcodeScanStop();
			}
		}

		/// <inheritdoc />
		public override void Dispose()
		{
			// Base cleanup runs first, then _deinit closes the engine and disposes the window.
			base.Dispose();
			this._deinit();
		}

		/// <inheritdoc />
		public override void StartScannerModule()
		{
			_init();
		}

		/// <inheritdoc />
		public override void StopScannerModule()
		{
			_deinit();
		}

		/// <inheritdoc />
		public override void BackupSymbologySettings()
		{
			BackupSymbologySettings(_symbStorage);
		}

		protected void BackupSymbologySettings(Dictionary<Wrapper.SYMBOLOGY, bool> symbStorage)
		{
			// The target is cleared first, so the copy holds only what this pass could read.
			symbStorage.Clear();
			// The module type is queried once per backup; for a SCANNER module only symbologies in
			// Supported1D_SE955 are read, while other types read every index.
			Wrapper.BARCODE_READER_TYPE moduleType = Wrapper.BARCODE_READER_TYPE.UNKNOWN;
			Wrapper.DSBarcodeGetBarcodeModuleType(ref moduleType);

			// Indexes 0 to 0x52 are cast directly to SYMBOLOGY, giving 83 probes; an index whose
			// read throws or does not return TRUE is left out of the copy.
			for (var iSym = 0; iSym <= 0x52; iSym++)
			{
				try
				{
					var enabled = false;
					var codeSymbIndex = (Wrapper.SYMBOLOGY)iSym;

					if (!IsSupportedSymbology(moduleType, codeSymbIndex))
						continue;

					var res = Wrapper.DSBarcodeGetSymbologyEnable(codeSymbIndex, ref enabled);
					if (res != Wrapper.MB_RESULT.TRUE)
						continue;

					symbStorage[codeSymbIndex] = enabled;
				}
				catch { }
			}
		}

		/// <inheritdoc />
		public override void RestoreSymbologySettings()
		{
			RestoreSymbologySettings(_symbStorage);
		}

		protected void RestoreSymbologySettings(Dictionary<Wrapper.SYMBOLOGY, bool> symbStorage)
		{
			// Only symbologies present in the dictionary are touched, others keep their current
			// engine state, and return values are not checked.
			foreach (var symb in symbStorage)
				Wrapper.DSBarcodeSetSymbologyEnable(symb.Key, symb.Value);
		}

		public override void EnableDefaultBarcodeTypes()
		{
			RestoreSymbologySettings(dfltSymbStorage);
		}

		/// <inheritdoc />
		public override void EnableBarcodeType(BarcodeType type, Boolean enableOnlyThis)
		{
			// With enableOnlyThis every symbology is disabled first, so afterwards only the
			// matching ones are on.
			if (enableOnlyThis)
				Wrapper.DSBarcodeSetSymbologyAllDisable();
			// BarcodeType and Wrapper.SYMBOLOGY numbers differ: the symbologies that GetBarcodeType
			// reports as this type are the ones switched.
			for (var iSym = 0; iSym <= 0x52; iSym++)
				if (ScannerMessageWindow.GetBarcodeType((Wrapper.SYMBOLOGY)iSym) == type)
					Wrapper.DSBarcodeSetSymbologyEnable((Wrapper.SYMBOLOGY)iSym, true);
		}

		/// <inheritdoc />
		public override void DisableBarcodeType(BarcodeType type)
		{
			// Only symbologies that GetBarcodeType maps to this type are switched off; a type it
			// never returns changes nothing.
			for (var iSym = 0; iSym <= 0x52; iSym++)
				if (ScannerMessageWindow.GetBarcodeType((Wrapper.SYMBOLOGY)iSym) == type)
					Wrapper.DSBarcodeSetSymbologyEnable((Wrapper.SYMBOLOGY)iSym, false);
		}

		/// <summary>
		/// Inits the scanner
		/// </summary>
		private void _init()
		{
			if (this._inited) //If already inited then return
				return;

			try
			{
				// Copies two engine setting files, when present, into PathConfiguration.MainPath,
				// overwriting older copies; any IO failure is ignored and initialisation goes on.
				if (File.Exists(@"\Nand\DSICApp\DS_BarcodeTray\BarcodeSE4500DetailSetting.dat"))
					File.Copy(@"\Nand\DSICApp\DS_BarcodeTray\BarcodeSE4500DetailSetting.dat", Path.Combine(PathConfiguration.MainPath, "BarcodeSE4500DetailSetting.dat"), true);
				if (File.Exists(@"\Nand\DSICApp\DS_BarcodeTray\BarcodeSE4500Enable.dat"))
					File.Copy(@"\Nand\DSICApp\DS_BarcodeTray\BarcodeSE4500Enable.dat", Path.Combine(PathConfiguration.MainPath, "BarcodeSE4500Enable.dat"), true);
			}
			catch { }

			// Each engine call below logs a non-TRUE result and carries on, so one failed step
			// does not stop the rest of setup.
			this._window = new ScannerMessageWindow(this);
			Wrapper.MB_RESULT result = Wrapper.DSBarcodeOpen();
			if (result != Wrapper.MB_RESULT.TRUE)
			{
				Log.Write("DS5BarcodeScanner::DSBarcodeOpen error: " + result);
			}
			// Failed reads are muted, and successful ones play _strScanSuccessWav.
			result = Wrapper.DSBarcodeSetSoundType(Wrapper.SCAN_RESULT.SCAN_FAIL, Wrapper.SND_TYPE.MUTE);
			if (result != Wrapper.MB_RESULT.TRUE)
			{
				Log.Write("DS5BarcodeScanner::DSBarcodeSetSoundType(Wrapper.SCAN_RESULT.SCAN_FAIL, Wrapper.SND_TYPE.MUTE) error: " + result);
			}
			result = Wrapper.DSBarcodeSetSoundType(Wrapper.SCAN_RESULT.SCAN_SUCCESS, Wrapper.SND_TYPE.SND);
			if (result != Wrapper.MB_RESULT.TRUE)
			{
				Log.Write("DS5BarcodeScanner::DSBarcodeSetSoundType(Wrapper.SCAN_RESULT.SCAN_SUCCESS, Wrapper.SND_TYPE.SND) error: " + result);
			}
			result = Wrapper.DSBarcodeSetSoundPath(Wrapper.SCAN_RESULT.SCAN_SUCCESS, _strScanSuccessWav);
			if (result != Wrapper.MB_RESULT.TRUE)
			{
				Log.Write("DS5BarcodeScanner::DSBarcodeSetSoundPath error: " + result);
			}
			result = Wrapper.DSBarcodeSetWindow(this._window.Hwnd);//If windows freeze anywhere go and look very carefully to this place (to pass hwnd obj SUccessfully)
			if (result != Wrapper.MB_RESULT.TRUE)
			{
				Log.Write("DS5BarcodeScanner::DSBarcodeSetWindow error: " + result);
			}
			//Hook global keys
			FormControl.GlobalKeyDown += this.FormControl_GlobalKeyDown;
			// Handlers are attached once per _init and detached in _deinit; the _inited guard
			// keeps them from being attached twice.
			FormControl.GlobalKeyUp += this.FormControl_GlobalKeyUp;

			// Order matters: the four 2D symbologies are enabled first, then the resulting engine
			// state is read into dfltSymbStorage, and then that copy is checked.
			RestoreSymbologySettings(dflt_add_SymbStorage);

			BackupSymbologySettings(dfltSymbStorage);
			VerifyDefaultSymbologiesCheckMarkFail();

			_inited = true;
		}

		private void _deinit()
		{
			if (this._inited == false)
				return;
			// Handlers are removed first, so key events during closing no longer reach the engine.
			FormControl.GlobalKeyDown -= this.FormControl_GlobalKeyDown;
			FormControl.GlobalKeyUp -= this.FormControl_GlobalKeyUp;

			Wrapper.MB_RESULT result = Wrapper.DSBarcodeClose();
			if (result != Wrapper.MB_RESULT.TRUE)
			{
				Log.Write("DS5BarcodeScanner::DSBarcodeClose error: " + result);
			}
			if (this._window != null)
			{
				this._window.Dispose();
				this._window = null;
			}

			this._inited = false;
		}

		/// <summary>
		/// Enabling scanner 
		/// </summary>
		/// <returns>Returns true when the thread is starting and the real interrupt took place, otherwise returns false</returns>
		private bool _enableScanner()
		{
			// Resetting before the thread starts means the wait below can only be satisfied by
			// this call's thread.
			_startWaitingEnableEvent.Reset();
			Thread startScanThread = new Thread(() =>
											    {
												    _startWaitingEnableEvent.Set();
												    Wrapper.DSBarcodeScanStart();
											    });
			startScanThread.IsBackground = true;
			startScanThread.Start();
			// Waits up to 1000 ms for the thread to begin; the result is ignored, and the Join
			// that follows decides success.
			_startWaitingEnableEvent.WaitOne(1000, false);

			//The scan thread must start
			var success = startScanThread.Join(800);
			// Success means DSBarcodeScanStart returned within 800 ms of that wait, so in the
			// worst case about 1.8 s pass before recovery, plus the 500 ms sleep.
			if (success) return true;

			Log.Write(LR.Get("The scanner didn't start."));
			Thread.Sleep(500);

			try
			{
				// Recovery closes and reopens the engine, which reruns setup and reapplies the
				// default symbologies.
				this._deinit();
				Log.Write(LR.Get("Deinitializing the scanner"), Log.LogType.Debug);
				this._init();
				Log.Write(LR.Get("Initializing the scanner"), Log.LogType.Debug);
			}
			catch (Exception ex)
			{
				Log.Write(LR.Get("Deinitializing and initializing the scanner"), ex);
			}

			try
			{
				// The still-blocked thread is ended natively: its handle is read by reflection
				// from Thread's private m_ThreadId field and passed to TerminateThread, and a
				// missing field or a failed call is only logged.
				var threadId = (IntPtr)typeof(Thread).GetField("m_ThreadId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(startScanThread);
				if (threadId == IntPtr.Zero) Log.Write(LR.Get("Invalid stream pointer."));
				else if (!NativeMethods.TerminateThread(threadId, 0)) Log.Write(LR.Get("The thread was not destroyed"));
			}
			catch (Exception ex)
			{
				Log.Write(LR.Get("The thread was not interrupted"), ex);
			}

			return false;
		}

		/// <summary>
		/// Set by KeyDown when it starts a scan and cleared by KeyUp or TurnOff; it keeps repeated
		/// KeyDown events from sending DSBarcodeScanStart again.
		/// </summary>
		private Boolean _triggerPressed;

		private void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
		{
			var key = (Int32)e.KeyCode;

			// Only key codes 0xF1 and 0xED through 0xEF are acted on; all others pass through
			// unhandled.
			if (key != 0xF1 && !(key >= 0xED && key <= 0xEF))
				return;

			// Releasing the key stops scanning even while the scanner is turned off, and the key
			// is marked handled.
			this._triggerPressed = false;
			Wrapper.DSBarcodeScanStop();
			e.Handled = true;
		}

		//Handles hardware buttons events
		private void FormControl_GlobalKeyDown(object sender, KeyEventArgs e)
		{
			// Presses are ignored while the scanner is off, so a scan can start only between
			// TurnOn and the next delivered scan or TurnOff.
			if (!this._fTurnedOn)
				return;
			if (this._triggerPressed)
				return;

			var key = (Int32)e.KeyCode;

			if (key != 0xF1 && !(key >= 0xED && key <= 0xEF))
				return;
			this._triggerPressed = true;
			Wrapper.DSBarcodeScanStart();
			e.Handled = true;
		}

		/// <summary>
		/// Checks if the scanning window is still suitable for scanning, and recreates it if needed.
		/// </summary>
		private void _verifyScanningWindow()
		{
			// A null window counts as invalid; otherwise IsWindow returning 0 means the handle no
			// longer names a window.
			var recreateWindow = true;
			if (this._window != null)
			{
				var iResult = DS5BarcodeScanner.IsWindow(this._window.Hwnd);
				recreateWindow = (iResult == 0);
			}
			if (recreateWindow)
			{
				this._window = new ScannerMessageWindow(this);
				// The new handle is registered again so the engine sends results to the live
				// window.
				Wrapper.MB_RESULT result = Wrapper.DSBarcodeSetWindow(this._window.Hwnd);//If windows freez anywhere go and look very carefully to this place (to pass hwnd obj SUccessfully)
				if (result != Wrapper.MB_RESULT.TRUE)
				{
					Log.Write("DS5BarcodeScanner::DSBarcodeSetWindow error: " + result);
				}
			}
		}

		private bool IsSupportedSymbology(Wrapper.BARCODE_READER_TYPE moduleType, Wrapper.SYMBOLOGY sym)
		{
			var ok = true;
			// Only the SCANNER module type is limited to Supported1D_SE955; every other type,
			// including UNKNOWN when the query leaves it unchanged, treats all symbologies as
			// supported.
			if (moduleType == Wrapper.BARCODE_READER_TYPE.SCANNER)
				if (Array.IndexOf(Supported1D_SE955, sym) < 0)
					ok = false;
			return ok;
		}

		private void VerifyDefaultSymbologiesCheckMarkFail()
		{
			// http://support.datalogic.com/techsupport/downloader/mobilit/Mobility%20SDK/QA2/Symbology_Enable_Disable/Symbology_Enable_Disable_Failed_ENG.html#top_Symbology_Enable_Disable_Failed

			var countOfEnabled = GetDefaultEnabledSymboligyCount();
			Log.Write("DS5 enabled symbology count = " + countOfEnabled);
			// With two or fewer defaults enabled, all are enabled and the copy is taken again; for
			// example, only BC_CODE128 and BC_EANUPC on gives a count of 2 and triggers this.
			if (countOfEnabled <= 2)
			{
				Log.Write("DS5 enable all symbologies.");
				Wrapper.DSBarcodeSetSymbologyAllEnable();
				BackupSymbologySettings(dfltSymbStorage);
			}
		}

		/// <summary>
		/// Counts the true entries in dfltSymbStorage; symbologies left out by
		/// BackupSymbologySettings are not counted.
		/// </summary>
		private int GetDefaultEnabledSymboligyCount()
		{
			var cnt = 0;
			foreach (var symb in dfltSymbStorage)
				if (symb.Value)
					cnt++;
			return cnt;
		}
    }
}
