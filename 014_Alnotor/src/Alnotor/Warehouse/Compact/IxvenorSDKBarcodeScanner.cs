using Android.Content;
using Android.Device;
using Android.Device.Scanner.Configuration;
using AndroidX.Preference;
using Android.Views;
using Alnotor.Barcoding;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Barcode scanner of Ixvenor (using SDK).
	/// </summary>
	public class IxvenorSDKBarcodeScanner : BarcodeScanner
	{
		#region Fields
		private bool _isTurnedOn;
		private bool _isRegisteredReceiver = false;
		private const string SETTINGS = "com.android.intent.action.SCANNER_SETTINGS";
		private const int LEFT_BUTTON_SCAN = 520;
		private const int RIGHT_BUTTON_SCAN = 521;
		private const int MIDDLE_BUTTON_SCAN = 522;
		private const int RFID_HANDLE_BUTTON_SCAN = 523;
		/// <summary>
		/// Model i9000s uses key code 138 as its scan key; other models reuse the left key code, so
		/// the extra check in the key handlers adds nothing there.
		/// </summary>
		private readonly int I9000S_BUTTON_SCAN;
		private const int EAN13_2SUPPS_LENGTH = 15;
		private const int EAN13_5SUPPS_LENGTH = 18;
		private const int UPCA_2SUPPS_LENGTH = 14;
		private const int UPCA_5SUPPS_LENGTH = 17;
		private const string FIRST_RUN = "firstrun";
		Context _context;
		private bool _isKeyPressed = false;

		private readonly ScanManager _scannerAPI;
		private readonly BroadcastReceiver _scanListener;

		private readonly List<Symbology> _barcodeTypesFromLib = new List<Symbology>();
		/// <summary>
		/// Maps the type name sent with a scan to a common type. Several spellings map to GS1_128,
		/// so whichever name the device sends gives the same result.
		/// </summary>
		private readonly Dictionary<string, BarcodeType> _barcodeTypesFromDevice = new Dictionary<string, BarcodeType>
		{
			{ "EAN-128", BarcodeType.GS1_128 },
			{ "Code 128", BarcodeType.Code128 },
			{ "EAN-13", BarcodeType.EAN13 },
			{ "EAN-8", BarcodeType.EAN8 },
			{ "EAN-13 + 2 Supplemental", BarcodeType.EAN13_2 },
			{ "PDF-417", BarcodeType.PDF417 },
			{ "DataMatrix", BarcodeType.Datamatrix },
			{ "QR Code", BarcodeType.QRCode },
			{ "GS1 DataBar Expanded", BarcodeType.DATABAR_EXP },
			{ "GS1 128", BarcodeType.GS1_128 },
			{ "GS1-128", BarcodeType.GS1_128 }
		};
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name='context'>
		/// Activity context.
		/// </param>
		public IxvenorSDKBarcodeScanner(Context context)
			: base()
		{
			_scannerAPI = new ScanManager();
			_context = context;
			if (Android.OS.Build.Model.ToLowerInvariant() == "i9000s")
				I9000S_BUTTON_SCAN = 138;
			else
				I9000S_BUTTON_SCAN = LEFT_BUTTON_SCAN;
			
			// При первом запуске включаем типы штриходов по умолчанию, в дальнейшем
			// используем значения, сконфигурированные пользователем в стандартных настройках Урово.

			if (IsFirstRun())
			{
				// The flag is stored before the defaults are applied, so if enabling them throws,
				// later starts still skip the defaults and keep the user's settings.
				SetFirstRun();
				EnableDefaultBarcodeTypes();
			}

			// The field is still null in the constructor, so this always creates the receiver; it
			// is created before SetScanningProcessReady, which needs it in order to register.
			_scanListener = _scanListener ??
				new ScannerResultReceiver(ProcessScanResult, _scannerAPI);

			// Must run before any EnableBarcodeType call with enableOnlyThis, which iterates this
			// list to switch every type off.
			FillBarcodeTypesFromLib();
			SetScanningProcessReady();
		}

		#region Device lifecycle events
		/// <summary>
		/// Вызывать из MainActivity.OnResume()
		/// </summary>
		protected override void OnResume()
		{
			try
			{
				// OpenScanner is called only when the scanner is closed, so a repeated resume does
				// not reopen it.
				if (!_scannerAPI.ScannerState)
					_scannerAPI.OpenScanner();

				SetScanningProcessReady();
			}
			catch (Exception error)
			{
				Log.Write(error, Log.LogType.Error);
			}
		}

		/// <summary>
		/// Вызывать из MainActivity.OnPause()
		/// </summary>
		protected override void OnPause()
		{
			try
			{
				// Отпускаем блокировку триггера сканирования.
				_scannerAPI.UnlockTrigger();

				// Registration happens again in SetScanningProcessReady on resume; the flag keeps
				// register and unregister paired.
				UnRegisterReceiverIfNeeded();
			}
			catch (Exception err) { Log.Write(err, Log.LogType.Error); }
		}
		#endregion

		#region Device operation methods
		/// <summary>
		/// Shows built-in settings.
		/// </summary>
		public override void ShowSettings()
		{
			try
			{
				var settings = new Intent(SETTINGS);
				// NewTask is needed because _context may not be an activity.
				settings.SetFlags(ActivityFlags.NewTask);
				_context.StartActivity(settings);
			}
			catch (Exception error)
			{
				Log.Write(error, Log.LogType.Warning);
				// Если что-то пошло не так - откроем настройки Android.
				base.ShowSettings();
			}
		}

		/// <summary>
		/// Включить поддерживаемые по умолчанию в Ixvenor типы штриходов.
		/// </summary>
		public override void EnableDefaultBarcodeTypes()
		{
			try
			{
				#region Best practice
				// Включаем штриходы, которые используем на сборке и на распаковке
				_scannerAPI.EnableSymbology(Symbology.Code128, true);
				_scannerAPI.EnableSymbology(Symbology.Ean8, true);
				_scannerAPI.EnableSymbology(Symbology.Ean13, true);
				_scannerAPI.EnableSymbology(Symbology.Gs1128, true);
				_scannerAPI.EnableSymbology(Symbology.Gs1Exp, true);
				_scannerAPI.EnableSymbology(Symbology.Pdf417, true);
				_scannerAPI.EnableSymbology(Symbology.Qrcode, true);
				_scannerAPI.EnableSymbology(Symbology.Datamatrix, true);
				_scannerAPI.EnableSymbology(Symbology.Upca, true);
				#endregion

				// Raw parameter ids and values passed as two parallel arrays; keys and values of
				// one dictionary come out in matching order.
				var param = new Dictionary<int, int>()
				{
					{ 1308, 1 },
					{ 1284, 0 }
				};

				// Общая команда для любого устройства, передающая 2 параметра:
				_scannerAPI.SetParameterInts(param.Keys.ToArray(), param.Values.ToArray());
			}
			catch (Exception e)
			{
				Log.Write(e, Log.LogType.Error);
			}
		}

		/// <summary>
		/// Enables specific barcode symbology.
		/// </summary>
		/// <param name="barcodeType">Type of barcode to enable.</param>
		/// <param name="enableOnlyThis">If enableOnlyThis = True - disable all other barcodes.</param>
		public override void EnableBarcodeType(BarcodeType barcodeType, bool enableOnlyThis)
		{
			if (enableOnlyThis)
			{
				// Не все комбинации проверены в Ixvenor, рассчитываем на совесть разработчика.
				foreach (var type in _barcodeTypesFromLib)
					_scannerAPI.EnableSymbology(type, false);
			}

			Symbology ixvenorBarcodeType = BarcodeTypeToNative(barcodeType);
			// Types with no native equivalent map to None and are ignored rather than sent to the
			// scanner.
			if (ixvenorBarcodeType != Symbology.None)
				_scannerAPI.EnableSymbology(ixvenorBarcodeType, true);
		}

		/// <summary>
		/// Disables specific barcode symbology.
		/// </summary>
		/// <param name="barcodeType">Type of barcode to disable.</param>
		public override void DisableBarcodeType(BarcodeType barcodeType)
		{
			Symbology ixvenorBarcodeType = BarcodeTypeToNative(barcodeType);
			if (ixvenorBarcodeType != Symbology.None)
				_scannerAPI.EnableSymbology(ixvenorBarcodeType, false);
		}
		#endregion

		/// <summary>
		/// Состояние сканера для интерфейса IBarcodeScanner, используя его можно быть уверенным, что
		/// после вызова TurnOn() - процесс сканирования будет иметь место независимо от последующих событий.
		/// </summary>
		public override bool IsTurnedOn
		{
			get { return _isTurnedOn; }
		}

		/// <summary>
		/// Включить поимку штриходов.
		/// Просьба пользоваться только этим методом, дабы гарантировать корректную работу приложения.
		/// </summary>
		protected override void TurnOnInternal()
		{
			_isTurnedOn = true;
			// Unlocks the trigger so the hardware trigger can scan while the flag is set;
			// TurnOffInternal locks it again.
			_scannerAPI.UnlockTrigger();
		}

		/// <summary>
		/// Выключить поимку штриходов.
		/// Просьба пользоваться только этим методом, дабы гарантировать корректную работу приложения.
		/// </summary>
		protected override void TurnOffInternal()
		{
			_isTurnedOn = false;
			// Блокируем триггер сканирования.
			_scannerAPI.LockTrigger();
		}

		/// <summary>
		/// Method for event OnKeyDown in Activity.
		/// Called by MainApp object.
		/// </summary>
		protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
		{
			int key = (int)e.KeyCode;

			if (key == LEFT_BUTTON_SCAN || key == RIGHT_BUTTON_SCAN || key == MIDDLE_BUTTON_SCAN || key == RFID_HANDLE_BUTTON_SCAN || key == I9000S_BUTTON_SCAN)
			{
				if (_scannerAPI.ScannerState && _isTurnedOn)
				{
					// _isKeyPressed and RepeatCount == 0 make a held key start decoding only once;
					// auto-repeat events are ignored.
					if (!_isKeyPressed && e.Event.RepeatCount == 0)
					{
						// Запускаем сканирование по нажатию кнопки сканирования.
						_scannerAPI.UnlockTrigger();
						_scannerAPI.StartDecode();
						e.Handled = true;
						_isKeyPressed = true;
					}
				}
			}
		}

		/// <summary>
		/// Method for event OnKeyUp in Activity.
		/// Called by MainApp object.
		/// </summary>
		protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
		{
			int key = (int)e.KeyCode;
			if (key == LEFT_BUTTON_SCAN || key == RIGHT_BUTTON_SCAN || key == MIDDLE_BUTTON_SCAN || key == RFID_HANDLE_BUTTON_SCAN || key == I9000S_BUTTON_SCAN)
			{
				// Only a key-up after a key-down that this class handled stops decoding, so a
				// key-up on its own leaves the scanner state unchanged.
				if (_isTurnedOn && _isKeyPressed && e.Event.RepeatCount == 0)
				{
					// Останавливаем сканирование при отпускании кнопки.
					_scannerAPI.StopDecode();

					// Locks the trigger after each press, so only the next handled key-down
					// unlocks it for scanning.
					_scannerAPI.LockTrigger();
					e.Handled = true;
					_isKeyPressed = false;
				}
			}
		}
		
		/// <summary>
		/// Отменяет регистрацию BroadcastReceiver
		/// </summary>
		private void UnRegisterReceiverIfNeeded()
		{
			if (!_isRegisteredReceiver) return;
			if (_context != null && _scanListener != null)
			{
				_context.UnregisterReceiver(_scanListener);
				_isRegisteredReceiver = false;
			}
		}

		/// <summary>
		/// Вызывается из OnResume и конструктора для установки готовности к обработке сканирования.
		/// Регистрирует Broadcast Receiver для обработки сканирований.
		/// </summary>
		/// <returns>Успешно, или нет прошла операция.</returns>
		private bool SetScanningProcessReady()
		{
			try
			{
				// The receiver is registered before output is switched to broadcast, so no decoded
				// result arrives while nothing is listening.
				RegisterReceiverIfNeeeded();

				// 0: вывод через broadcast.
				_scannerAPI.SwitchOutputMode(0);

				// The trigger lock follows _isTurnedOn, so after a resume the scanner is in the
				// same on/off state as before the pause.
				if (!_isTurnedOn)
				{
					// Блокируем триггер сканирования.
					_scannerAPI.LockTrigger();
				}
				else
					_scannerAPI.UnlockTrigger();

				if (!_scannerAPI.ScannerState)
				{
					// Если сканер выключен - открываем его.
					_scannerAPI.OpenScanner();
				}
				return true;
			}
			catch (Exception e)
			{
				Log.Write(e, Log.LogType.Error);
				return false;
			}
		}

		private void RegisterReceiverIfNeeeded()
		{
			if (_isRegisteredReceiver)
				return;

			if (_context != null && _scanListener != null)
			{
				var ScanBroadCast = new IntentFilter("android.intent.ACTION_DECODE_DATA");
				_context.RegisterReceiver(_scanListener, ScanBroadCast);
				_isRegisteredReceiver = true;
			}
		}

		#region First run
		private bool IsFirstRun()
		{
			// A missing key reads as "True", so a fresh install counts as the first run;
			// SetFirstRun stores "False".
			return PreferenceManager.GetDefaultSharedPreferences(_context).GetString(FIRST_RUN, bool.TrueString) == bool.TrueString;
		}

		private void SetFirstRun()
		{
			var prefs = PreferenceManager.GetDefaultSharedPreferences(_context).Edit();
			prefs.PutString(FIRST_RUN, bool.FalseString);
			// Commit writes synchronously, so the flag is saved before the defaults are enabled.
			prefs.Commit();
		}
		#endregion

		#region Обработка результатов сканирования
		/// <summary>
		/// Точка входа для событий от сканера
		/// </summary>
		/// <param name="barcodeValue">штрихкод</param>
		/// <param name="barcodeTypeBiaString">тип штрихкода</param>
		/// <param name="barcodeTypeViaByte">"тип штрихкода" через byte</param>
		private void ProcessScanResult(string barcodeValue, string barcodeTypeBiaString, System.SByte barcodeTypeViaByte)
		{
			var barcodeType = DefineBarcodeType(barcodeTypeViaByte, barcodeTypeBiaString, barcodeValue);

			// PDF417 data arrives with backslashes doubled; "a\\b" becomes "a\b".
			if (barcodeType == BarcodeType.PDF417)
			{
				// Заменяем двойные обратные слеши на одинарные.
				barcodeValue = barcodeValue.Replace(@"\\", @"\");
			}
			// Removes the space before the add-on, e.g. "4006381333931 12" becomes
			// "400638133393112" (15 characters).
			if (barcodeType == BarcodeType.EAN13_2 || barcodeType == BarcodeType.EAN13_5)
			{
				// Убираем пробелы между основной частью и дополнением.
				barcodeValue = barcodeValue.Replace(" ", string.Empty);
			}

			base.OnScan(barcodeValue, barcodeType);
		}

		/// <summary>
		/// Заполнение _barcodeTypesFromLib штрихкодами из Android.Device.Scanner.Configuration.Symbology
		/// </summary>
		private void FillBarcodeTypesFromLib()
		{
			if (_barcodeTypesFromLib.Count == 0)
			{
				// Symbology values are exposed as static properties. Other properties throw on the
				// cast below and are skipped.
				var props = typeof(Symbology).GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				foreach (var prop in props)
				{
					try
					{
						// A null target works for static properties; instance properties throw and
						// are caught.
						object staticValue = null;
						_barcodeTypesFromLib.Add((Symbology)prop.GetValue(staticValue));
					}
					catch (Exception) { } // Не все свойства тут - Symbology
				}
			}
		}

		/// <summary>
		/// Определение типа штрихкода
		/// </summary>
		/// <param name="barcodeTypeViaByte">"тип штрихкода" через byte</param>
		/// <param name="barcodeTypeViaString">тип штрихкода</param>
		/// <param name="barcode">штрихкод</param>
		/// <returns>тип штрихкода</returns>
		private BarcodeType DefineBarcodeType(int barcodeTypeViaByte, string barcodeTypeViaString, string barcode)
		{
			BarcodeType barcodeType = NativeToBarcodeType(barcodeTypeViaByte, barcodeTypeViaString);

			switch (barcodeType)
			{
				// определение штрихкода по длине
				// ean13 бывает длиной 13, 15 и 18
				case BarcodeType.EAN13:
					// Length decides the add-on: 15 = 13 + 2 digits, 18 = 13 + 5 digits with the
					// space removed. Any other length keeps EAN13.
					switch (barcode.Replace(" ", string.Empty).Length)
					{
						case EAN13_2SUPPS_LENGTH:
							return BarcodeType.EAN13_2;
						case EAN13_5SUPPS_LENGTH:
							return BarcodeType.EAN13_5;
					}
					break;
				// upca бывает длиной 12, 14 и 17
				case BarcodeType.UPCA:
					// 14 = 12 + 2 digits, 17 = 12 + 5 digits; any other length keeps UPCA.
					switch (barcode.Length)
					{
						case UPCA_2SUPPS_LENGTH:
							return BarcodeType.UPCA_2;
						case UPCA_5SUPPS_LENGTH:
							return BarcodeType.UPCA_5;
					}
					break;
			}
			return barcodeType;
		}

		/// <summary>
		/// Конвертация типа штрихкода из внутреннего в общепринятый
		/// </summary>
		/// <param name="nativeType">внутренний тип штрихкода</param>
		/// <param name="barcodeTypeViaString">тип штрихкода</param>
		/// <returns>общепринятый тип штрихкода</returns>
		private BarcodeType NativeToBarcodeType(int nativeType, string barcodeTypeViaString)
		{
			// The type name takes priority; the byte code is used only when the name is empty or
			// not in the table.
			if (barcodeTypeViaString != string.Empty && _barcodeTypesFromDevice.ContainsKey(barcodeTypeViaString))
			{
				return _barcodeTypesFromDevice[barcodeTypeViaString];
			}

			switch (nativeType)
			{
				case 15:
					return BarcodeType.Code128;
				case 8:
					return BarcodeType.Code128;
				case 9:
					return BarcodeType.UPCA;
				case 10:
					return BarcodeType.UPCE0;
				case 47:
					return BarcodeType.UPCE1;
				case 12:
					return BarcodeType.EAN8;
				case 11:
					return BarcodeType.EAN13;
				case 42:
					return BarcodeType.GS1_128;
				case 22:
					return BarcodeType.PDF417;
				case 31:
					return BarcodeType.QRCode;
				case 23:
					return BarcodeType.Datamatrix;
			}
			return BarcodeType.Unknown;
		}

		/// <summary>
		/// Конвертация типа штрихкода из общепринятого во внутренний
		/// </summary>
		/// <param name="barcodeType">общепринятый тип штрихкода</param>
		/// <returns>внутренний тип штрихкода</returns>
		private Symbology BarcodeTypeToNative(BarcodeType barcodeType)
		{
			switch (barcodeType)
			{
				case BarcodeType.Aztec:
					return Symbology.Aztec;
				case BarcodeType.Codabar:
					return Symbology.Codabar;
				case BarcodeType.Code11:
					return Symbology.Code11;
				case BarcodeType.Code128:
					return Symbology.Code128;
				case BarcodeType.Code32:
					return Symbology.Code32;
				case BarcodeType.Code39:
					return Symbology.Code39;
				case BarcodeType.Code93:
					return Symbology.Code93;
				case BarcodeType.EanComposite_2:
					return Symbology.CompositeCcAb;
				case BarcodeType.EanComposite_5:
					return Symbology.CompositeCcAb;
				case BarcodeType.GSCompositeTLC39:
					return Symbology.CompositeCcAb;
				case BarcodeType.Datamatrix:
					return Symbology.Datamatrix;
				case BarcodeType.Discrete25:
					return Symbology.Discrete25;
				case BarcodeType.EAN13:
					return Symbology.Ean13;
				case BarcodeType.EAN8:
					return Symbology.Ean8;
				case BarcodeType.GS1_128:
					return Symbology.Gs1128;
				case BarcodeType.DATABAR_EXP:
					return Symbology.Gs1Exp;
				case BarcodeType.Hanxin:
					return Symbology.Hanxin;
				case BarcodeType.Interleaved25:
					return Symbology.Interleaved25;
				case BarcodeType.Matrix25:
					return Symbology.Matrix25;
				case BarcodeType.MaxiCode:
					return Symbology.Maxicode;
				case BarcodeType.MicroPDF417:
					return Symbology.Micropdf417;
				case BarcodeType.MSI:
					return Symbology.Msi;
				case BarcodeType.PDF417:
					return Symbology.Pdf417;
				case BarcodeType.Planet:
					return Symbology.PostalPlanet;
				case BarcodeType.Postnet:
					return Symbology.PostalPostnet;
				case BarcodeType.BPO:
					return Symbology.PostalRoyalmail;
				case BarcodeType.MISPOST:
					return Symbology.PostalUpufics;
				case BarcodeType.QRCode:
					return Symbology.Qrcode;
				case BarcodeType.Trioptic:
					return Symbology.Trioptic;
				case BarcodeType.UPCA:
					return Symbology.Upca;
				case BarcodeType.UPCE0:
					return Symbology.Upce;
				case BarcodeType.UPCE1:
					return Symbology.Upce1;
				default:
					return Symbology.None;
			}
		}
		#endregion

		public override void Dispose()
		{
			UnRegisterReceiverIfNeeded();
			base.Dispose();
		}

		/// <summary>
		/// Класс для получения результата сканирования
		/// </summary>
		private class ScannerResultReceiver : BroadcastReceiver
		{
			private const string EXTRA_SCAN_BARCODE_VALUE = "barcode_string";
			private const string EXTRA_SCAN_BARCODE_TYPE = "codetype";
			private readonly Action<string, string, System.SByte> _processScanResult;
			private readonly ScanManager _scanner;

			public ScannerResultReceiver(Action<string, string, System.SByte> ProcessScanResult, ScanManager scanner)
			{
				_processScanResult = ProcessScanResult;
				_scanner = scanner;
			}

			public override void OnReceive(Context _context, Intent intent)
			{
				string barcode = intent.GetStringExtra(EXTRA_SCAN_BARCODE_VALUE);
				// The byte code defaults to 0 when it is absent; 0 is not in the switch, so it
				// gives Unknown unless the name matches.
				System.SByte type_byte = intent.GetByteExtra("barcodeType", 0);
				var type_string = intent.GetStringExtra(EXTRA_SCAN_BARCODE_TYPE) ?? string.Empty;

				// Decoding stops as soon as a result arrives, so each trigger press gives one
				// scan.
				_scanner.StopDecode();
				_processScanResult(barcode, type_string, type_byte);
			}
		}
	}
}
