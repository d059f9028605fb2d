/*
 * Wraps the terminal's reader engine as a BarcodeScanner. A hidden message window waits for the
 * registered WM_DECODEDATA message, reads the decoded text and its type, queues the scan through
 * FormStack.BeginInvoke and then switches the reader off. The constructor kills a running
 * ReaderConfigMobile.exe, creates that window, initializes and resets the reader, snapshots the
 * default symbologies, writes output and notification settings, and leaves no device active.
 * TurnOn and TurnOff switch the active device between the reader and none. The symbology methods
 * snapshot and reapply settings through CipherLab9200ScannerSettings.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.WindowsCE.Forms;
using Alnotor;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Реализация ридера штрихкодов для терминала CipherLab 9200.
	/// </summary>
	class CipherLab9200BarcodeScanner : Alnotor.Barcoding.BarcodeScanner
	{
		// внутренний класс используем для приёма сообщений
		private class ScannerAccepterWindow : MessageWindow
		{
			/// <summary>
			/// Owning scanner. WndProc hands each decoded scan to it and switches it off after the
			/// read.
			/// </summary>
			private CipherLab9200BarcodeScanner scanner = null;
			public uint msgId;
			
			[DllImport("ReaderDllMobile.dll")]
			private static extern int GetDecodeData( byte [] lpBuf, int nBufSize);  

			public ScannerAccepterWindow(CipherLab9200BarcodeScanner scanner)
			{
				this.scanner = scanner;

				// RegisterWindowMessage returns the same id to every caller that registers the
				// same name, which lets WndProc recognise the decode notification by msg.Msg.
				msgId = Alnotor.NativeMethods.RegisterWindowMessage("WM_DECODEDATA");

				if (MainApp.IsLogLevelFull) Log.Write("RegisteWindowMessage(WM_DECODEDATA): " + msgId.ToString());
			}

			protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
			{
				if (MainApp.IsLogLevelFull) Log.Write("Message: " + msg.Msg + ", wParam: " + msg.WParam + ", lParam: " + msg.LParam);

				// Only the registered message with WParam equal to DC_READER_BC is handled here;
				// other messages go straight on to base.WndProc.
				if (msg.Msg == msgId)
				{
					if (msg.WParam.ToInt32() == DC_READER_BC)
					{
						string strBarcode = null;
						// Fills strBarcode by ref, passing 4096 to the engine as the size limit.
						Reader.ReaderEngineAPI.GetDecodeData(ref strBarcode, 4096);

						// An empty or null read returns before the scan is forwarded, before the
						// reader is switched off and before base.WndProc runs.
						if (String.IsNullOrEmpty(strBarcode))
							return;

						if (MainApp.IsLogLevelFull) Log.Write("Barcode: " + strBarcode);

						var barcodeType = GetBarcodeType(Reader.ReaderEngineAPI.GetDecodeType());

						// The lambda captures strBarcode and barcodeType, so AcceptScan receives
						// the values read above even though FormStack runs it later.
						Alnotor.CompactForms.FormStack.BeginInvoke(new ThreadStart(() => scanner.AcceptScan(strBarcode, barcodeType)), new object[0]);
						// After a 500 ms pause on this thread the reader is deactivated, so each
						// successful read ends scanning until TurnOn is called again.
						Thread.Sleep(500);
						scanner.TurnOff();
					}
				}

				base.WndProc(ref msg);
			}

            /// <summary>
            /// Exact match on the engine's numeric type. Any value not listed, for example 0,
            /// yields TYPE_UNKNOWN.
            /// </summary>
            private BarcodeType GetBarcodeType(int nBarcodeType)
            {
                if (nBarcodeType == 77 /*EAN8*/)
                    return BarcodeType.TYPE_EAN_8;
                else if (nBarcodeType == 80 /*EAN13*/)
                    return BarcodeType.TYPE_EAN_13;
                else if (nBarcodeType == 109 /*DataMatrix*/)
                    return BarcodeType.TYPE_DATAMATRIX;
                else if (nBarcodeType == 107 /*PDF417*/)
                    return BarcodeType.TYPE_PDF417;
                else if (nBarcodeType == 111 /*QRCode*/)
                    return BarcodeType.TYPE_QR_CODE;
                else if (nBarcodeType == 85 /*EAN128*/)
                    return BarcodeType.TYPE_EAN_128;
                else
                    return BarcodeType.TYPE_UNKNOWN;
            }

            /// <summary>
            /// Uses ordinal, case-sensitive equality with the BARCODE_* constants: "Data Matrix"
            /// gives TYPE_DATAMATRIX, while "DataMatrix" or "ean8" give TYPE_UNKNOWN.
            /// </summary>
            private Alnotor.Barcoding.BarcodeType GetBarcodeType(string strBarcodeType)
            {
                if (strBarcodeType == BARCODE_EAN8)
                    return Alnotor.Barcoding.BarcodeType.TYPE_EAN_8;
                else if (strBarcodeType == BARCODE_EAN13)
                    return Alnotor.Barcoding.BarcodeType.TYPE_EAN_13;
                else if (strBarcodeType == BARCODE_DATAMATRIX)
                    return Alnotor.Barcoding.BarcodeType.TYPE_DATAMATRIX;
                else if (strBarcodeType == BARCODE_PDF417)
                    return Alnotor.Barcoding.BarcodeType.TYPE_PDF417;
                else if (strBarcodeType == BARCODE_QRCODE)
                    return Alnotor.Barcoding.BarcodeType.TYPE_QR_CODE;
                else if (strBarcodeType == BARCODE_EAN128)
                    return Alnotor.Barcoding.BarcodeType.TYPE_EAN_128;
                else
                    return Alnotor.Barcoding.BarcodeType.TYPE_UNKNOWN;
            }
		}

		/// <summary>
		/// Type names compared by the string overload of GetBarcodeType. Spacing matters, because
		/// "Data Matrix", "QR Code" and "EAN 128" each contain a space.
		/// </summary>
		const string BARCODE_EAN8 = "EAN8";
		const string BARCODE_EAN13 = "EAN13";
		const string BARCODE_DATAMATRIX = "Data Matrix";
		const string BARCODE_PDF417 = "PDF417";
		const string BARCODE_QRCODE = "QR Code";
		const string BARCODE_EAN128 = "EAN 128";
		
		/// <summary>
		/// Passing this to SetActiveDevice stops reading. IsTurnedOn treats any other active device
		/// as on.
		/// </summary>
		private const int NO_ACTIVE_DEVICE = 0;
		/// <summary>
		/// Reader device id. It is passed to ResetReaderToDefault and SetActiveDevice, and WndProc
		/// expects it as the WParam of a decode message.
		/// </summary>
		private const int DC_READER_BC = 7;

		/// <summary>
		/// Created in the constructor and disposed in Dispose. After disposal no decode messages
		/// reach this scanner.
		/// </summary>
		private ScannerAccepterWindow window = null;

		private bool TurnOn_messageBoxWereShown = false;

		#region ISbrScanner Members

		/// <summary>
		/// Queries the engine on each read instead of caching a flag, so it also reflects the
		/// switch-off done in WndProc.
		/// </summary>
		public override bool IsTurnedOn
		{
			get
			{
				return Reader.ReaderEngineAPI.GetActiveDevice() != NO_ACTIVE_DEVICE;
			}
		}

        /// <summary>
        /// Snapshot taken right after ResetReaderToDefault. It stays null if construction throws
        /// before that point, and then EnableDefaultBarcodeTypes does nothing.
        /// </summary>
        private CipherLab9200ScannerSettings.SymbologiesAll _symbologiesDefault;
        /// <summary>
        /// Set by BackupSymbologySettings. Until then it is null, and RestoreSymbologySettings
        /// changes nothing.
        /// </summary>
        private CipherLab9200ScannerSettings.SymbologiesAll _symbologiesBackup;

		public CipherLab9200BarcodeScanner()
		{
			if (MainApp.IsLogLevelFull)
			{
				Log.Write("*** Processes list ***");
				Process[] ps = ToolHelp.GetProcesses();
				foreach (Process p in ps)
					Log.Write(p.StartInfo.FileName);
				Log.Write("*** End of processes list ***");
			}

			// ToolHelp.GetProcess returns null when the process is absent, which the check below
			// expects. A running instance is killed before the reader is set up.
			var rdmProcess = ToolHelp.GetProcess("ReaderConfigMobile.exe");

			if (rdmProcess != null)
			{
				if (MainApp.IsLogLevelFull)
					Log.Write("Found ReaderConfigMobile.exe process");
				rdmProcess.Kill();
			}

			// The window, and so its message id, exists before InitReader runs.
			window = new ScannerAccepterWindow(this);




			// Any exception in steps 1–5 is logged and swallowed, so the constructor still returns
			// and the remaining steps are skipped.
			try
			{
				// 1) Инициализация библиотеки типа сканнер
				int apiResult = Reader.ReaderEngineAPI.InitReader();
				// A result of 1 counts as failure throughout this class. It is only logged, and
				// initialization goes on with the next step.
				if (apiResult == 1)
					Log.Write("InitReader failed: " + Reader.ReaderEngineAPI.GetErrorCode());

				// 2) Сбрасываем настройки сканера по умолчанию
				apiResult = Reader.ReaderEngineAPI.ResetReaderToDefault(DC_READER_BC);
				if (apiResult == 1)
					Log.Write("ResetReaderToDefault failed: " + Reader.ReaderEngineAPI.GetErrorCode());

                // Taken after the reset, so it holds the reader's default set.
                // EnableDefaultBarcodeTypes and Dispose reapply it.
                _symbologiesDefault = CipherLab9200ScannerSettings.GetSymbologiesAll();



				// 3) Конфигурируем вывод данных
				int enableKeyboardEmulation = 0;
				int autoEnterWay = 0;
				int autoEnterChar = 0;
				int showCodeType = 1;
				int showCodeLen = 0;
				string prefixCode = "";
				string suffixCode = "";

				SetDataOutputSettings(enableKeyboardEmulation, autoEnterWay, autoEnterChar, showCodeType, showCodeLen, prefixCode, suffixCode);

				// 4) Конфигурируем поведение при сканировании
				int goodRead = 0;
				int enableVibrator = 0;
				int vibrationTime = 0;
				int ledDuration = 0;

				// The current values are read first so that enableVibrator and vibrationTime keep
				// their device settings; only goodRead and ledDuration are overridden below.
				apiResult = Reader.other.NotificationSettings(114, ref goodRead, ref enableVibrator, ref vibrationTime, ref ledDuration);
				if (apiResult == 1)
					Log.Write("NotificationSettings ('r') failed: " + Reader.ReaderEngineAPI.GetErrorCode());

				goodRead = 1;
				ledDuration = 500;

				SetNotificationSettings(goodRead, enableVibrator, vibrationTime, ledDuration);

                // 5) Настроим активный сканнер
				apiResult = Reader.ReaderEngineAPI.SetActiveDevice(NO_ACTIVE_DEVICE);
				if (apiResult == 1)
					Log.Write("SetActiveDevice failed: " + Reader.ReaderEngineAPI.GetErrorCode());
			}
			catch (Exception ex)
			{
				Log.Write("Initialize scanner failed", ex);

			}
		}

		/// <summary>
		/// The write always happens. At full log level the values are also read before and after
		/// it, so the log shows initial, requested and resulting values.
		/// </summary>
		private void SetNotificationSettings(int goodRead, int enableVibrator, int vibrationTime, int ledDuration)
		{
			int cGoodRead = 0;
			int cEnableVibrator = 0;
			int cVibrationTime = 0;
			int cLedDuration = 0;

			// for initial values in log purpose
			if (MainApp.IsLogLevelFull)
			{
				// The first argument selects the direction: 114 reads into the ref arguments and
				// 119 writes them, matching 'r' and 'w' in the log texts.
				int er = Reader.other.NotificationSettings(114, ref cGoodRead, ref cEnableVibrator, ref cVibrationTime, ref cLedDuration);
				if (er == 1)
					Log.Write("NotificationSettings ('r') failed: " + Reader.ReaderEngineAPI.GetErrorCode());

				Log.Write("NotificationSettings initial values:");
				Log.Write("goodRead: " + cGoodRead);
				Log.Write("enableVibrator: " + cEnableVibrator);
				Log.Write("vibrationTime: " + cVibrationTime);
				Log.Write("ledDuration: " + cLedDuration);


				Log.Write("NotificationSettings set values:");
				Log.Write("goodRead: " + goodRead);
				Log.Write("enableVibrator: " + enableVibrator);
				Log.Write("vibrationTime: " + vibrationTime);
				Log.Write("ledDuration: " + ledDuration);
			}

			// actual rearing back new values
			int apiResult = Reader.other.NotificationSettings(
				119,
				ref goodRead,	// i
				ref enableVibrator,	// i
				ref vibrationTime,	// i
				ref ledDuration		// i
				);
			if (apiResult == 1)
				Log.Write("NotificationSettings ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());


			// we should read the values written back
			if (MainApp.IsLogLevelFull)
			{
				int er = Reader.other.NotificationSettings(114, ref cGoodRead, ref cEnableVibrator, ref cVibrationTime, ref cLedDuration);
				if (er == 1)
					Log.Write("NotificationSettings ('r') failed: " + Reader.ReaderEngineAPI.GetErrorCode());

				// for log purpose we print the values read
				Log.Write("NotificationSettings current values:");
				Log.Write("goodRead: " + cGoodRead);
				Log.Write("enableVibrator: " + cEnableVibrator);
				Log.Write("vibrationTime: " + cVibrationTime);
				Log.Write("ledDuration: " + cLedDuration);
			}
		}

		/// <summary>
		/// Same read, write and read-back pattern as SetNotificationSettings. The parameters are
		/// locals, so the write's ref arguments never reach the caller's variables.
		/// </summary>
		private void SetDataOutputSettings(int enableKeyboardEmulation, int autoEnterWay, int autoEnterChar, int showCodeType, int showCodeLen, string prefixCode, string suffixCode)
		{
			int cEnableKeyboardEmulation = 0;
			int cAutoEnterWay = 0;
			int cAutoEnterChar = 0;
			int cShowCodeType = 0;
			int cShowCodeLen = 0;
			string cPrefixCode = "";
			string cSuffixCode = "";

			// only for initial log purpose both === read values === 
			if (MainApp.IsLogLevelFull)
			{
				int er = Reader.other.DataOutputSettings(114, ref cEnableKeyboardEmulation, ref cAutoEnterWay, ref cAutoEnterChar, ref cShowCodeType, ref cShowCodeLen, ref cPrefixCode, ref cSuffixCode);
				if (er == 1)
					Log.Write("DataOutputSettings ('r') failed: " + Reader.ReaderEngineAPI.GetErrorCode());

				Log.Write("DataOutputSettings initial values:");
				Log.Write("enableKeyboardEmulation: " + cEnableKeyboardEmulation);
				Log.Write("autoEnterWay: " + cAutoEnterWay);
				Log.Write("autoEnterChar: " + cAutoEnterChar);
				Log.Write("showCodeType: " + cShowCodeType);
				Log.Write("showCodeLen: " + cShowCodeLen);
				Log.Write("prefixCode: " + cPrefixCode);
				Log.Write("suffixCode: " + cSuffixCode);

				Log.Write("DataOutputSettings set values:");
				Log.Write("enableKeyboardEmulation: " + enableKeyboardEmulation);
				Log.Write("autoEnterWay: " + autoEnterWay);
				Log.Write("autoEnterChar: " + autoEnterChar);
				Log.Write("showCodeType: " + showCodeType);
				Log.Write("showCodeLen: " + showCodeLen);
				Log.Write("prefixCode: " + prefixCode);
				Log.Write("suffixCode: " + suffixCode);
			}

			// actual writing back new values
			int apiResult = Reader.other.DataOutputSettings(
				119,
				ref enableKeyboardEmulation, // i
				ref autoEnterWay,	// i
				ref autoEnterChar,	// i
				ref showCodeType,	// i
				ref showCodeLen,	// i
				ref prefixCode,		// i
				ref suffixCode		// i
				);
			// A failed write is only logged; the caller receives no result.
			if (apiResult == 1)
				Log.Write("DataOutputSettings ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());


			// read the values written back for log purpose
			if (MainApp.IsLogLevelFull)
			{
				if (Reader.other.DataOutputSettings(114, ref cEnableKeyboardEmulation, ref cAutoEnterWay, ref cAutoEnterChar, ref cShowCodeType, ref cShowCodeLen, ref cPrefixCode, ref cSuffixCode) == 1)
					Log.Write("DataOutputSettings ('r') failed: " + Reader.ReaderEngineAPI.GetErrorCode());

				Log.Write("DataOutputSettings current values:");
				Log.Write("enableKeyboardEmulation: " + cEnableKeyboardEmulation);
				Log.Write("autoEnterWay: " + cAutoEnterWay);
				Log.Write("autoEnterChar: " + cAutoEnterChar);
				Log.Write("showCodeType: " + cShowCodeType);
				Log.Write("showCodeLen: " + cShowCodeLen);
				Log.Write("prefixCode: " + cPrefixCode);
				Log.Write("suffixCode: " + cSuffixCode);
			}
		}

        /// <summary>
        /// Each call replaces the previous snapshot used by RestoreSymbologySettings.
        /// </summary>
        public override void BackupSymbologySettings()
        {
            _symbologiesBackup = CipherLab9200ScannerSettings.GetSymbologiesAll();
        }

        public override void EnableDefaultBarcodeTypes()
        {
            if (_symbologiesDefault != null)
            {
                CipherLab9200ScannerSettings.SetSymbologiesAll(_symbologiesDefault);
            }
        }

        public override void RestoreSymbologySettings()
        {
            if (_symbologiesBackup != null)
            {
                CipherLab9200ScannerSettings.SetSymbologiesAll(_symbologiesBackup);
            }
        }

        /// <summary>
        /// With enableOnlyThis set, every symbology is disabled before the requested one is
        /// enabled.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (enableOnlyThis)
            {
                CipherLab9200ScannerSettings.DisableAll();
            }
            SetSettings(type, true);
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            SetSettings(type, false);
        }

		/// <summary>
		/// Acts only on EAN-8, EAN-13, DataMatrix, PDF417 and QR Code. For any other type,
		/// including TYPE_EAN_128 and TYPE_UNKNOWN, it changes nothing.
		/// </summary>
		private void SetSettings(BarcodeType type, bool fValue)
        {
            if (type == BarcodeType.TYPE_EAN_8)
                CipherLab9200ScannerSettings.EnableEan8(fValue);
            if (type == BarcodeType.TYPE_EAN_13)
                CipherLab9200ScannerSettings.EnableEan13(fValue);
			if (type == BarcodeType.TYPE_DATAMATRIX)
				CipherLab9200ScannerSettings.EnableDataMatrix(fValue);
			if (type == BarcodeType.TYPE_PDF417)
				CipherLab9200ScannerSettings.EnablePDF417(fValue);
			if (type == BarcodeType.TYPE_QR_CODE)
				CipherLab9200ScannerSettings.EnableQRCode(fValue);
		}

		/// <summary>
		/// InitReader is called again and its result ignored before the reader is activated.
		/// </summary>
		public override void StartScannerModule()
		{
            Reader.ReaderEngineAPI.InitReader();
            TurnOn();
		}
		
		public override void StopScannerModule()
		{
			TurnOff();
		}

		/// <summary>
		/// Returns early when a device is already active, so repeated calls make no SetActiveDevice
		/// call.
		/// </summary>
		public override void TurnOn()
		{
			if (IsTurnedOn)
			{
				return;
			}

			int apiResult = Reader.ReaderEngineAPI.SetActiveDevice(DC_READER_BC);

			if (apiResult == 1)
				Log.Write("TurnOn.SetActiveDevice failed: " + Reader.ReaderEngineAPI.GetErrorCode());
		}

		/// <summary>
		/// Returns early when no device is active. WndProc also calls this after every read.
		/// </summary>
		public override void TurnOff()
		{
			if (!IsTurnedOn)
			{
				return;
			}

			int apiResult = Reader.ReaderEngineAPI.SetActiveDevice(NO_ACTIVE_DEVICE);

			if (apiResult == 1)
				Log.Write("TurnOff.SetActiveDevice failed: " + Reader.ReaderEngineAPI.GetErrorCode());
		}

		/// <summary>
		/// Both overloads forward to OnScan; WndProc uses the typed one.
		/// </summary>
		public void AcceptScan(string strBarcode)
		{
			OnScan(strBarcode);
		}

        public void AcceptScan(string strBarcode, BarcodeType barcodeType)
        {
            OnScan(strBarcode, barcodeType);
        }

		/// <summary>
		/// The window is disposed before the default symbologies are reapplied and the reader is
		/// switched off, so no decode arrives during teardown.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			if (window != null)
			{
				window.Dispose();
            }

            EnableDefaultBarcodeTypes();
			
            TurnOff();
		}
		#endregion
		
	}
}
