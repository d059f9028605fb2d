using System;
using System.Collections.Generic;

using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Support.V7.Preferences;
using Android.Views;

using Com.Honeywell.Aidc;

using Alnotor;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Preferences;
using Tuple = System.Tuple;

namespace Alnotor.Warehouse.Compact.Honeywell
{
	/// <summary>
	/// Cканер Honeywell EDA50
	/// </summary>
	public class HoneywellEDA50Scanner : BarcodeScanner, AidcManager.ICreatedCallback, BarcodeReader.IBarcodeListener, BarcodeReader.ITriggerListener
	{
		#region Поля

		private bool softStarted = false;
		private bool isTurned;
		private bool deferredTurnOn;
		private bool deferredTurnOff;
		private AidcManager manager;
		private IList<BarcodeReader> readers;
		private Context context;
		private bool created;

		/// <summary>
		/// настройки чтения штрих-кодов, записанные изначально в системе
		/// </summary>
		private Dictionary<BarcodeType, bool> defaultProperties;
		/// <summary>
		/// текущие настройки чтения штрих-кодов, которые запоминаются и устанавкиваются при выходе и входе в приложение
		/// </summary>
		private Dictionary<BarcodeType, bool> properties;
		#endregion

		#region Контроллер активности

		/// <summary>
		/// Обработка нажатия клавиши на клавиатуре. Здесь запускается сканер.
		/// </summary>
		protected override void OnGlobalKeyDown(Object sender, View.KeyEventArgs e)
		{
			if (!isTurned)
				return;

			// Repeated key events from holding the button are dropped, so one press toggles the
			// trigger only once.
			if (e == null || e.Event == null || e.Event.RepeatCount > 0) return;
			// The scan button is recognised only by this raw key code value; other keys fall
			// through with no effect.
			if ((int)e.KeyCode == 65535) {
				//Основное отличие устройств на платформе Honeywell в том что нажатию на кнопку скана
				//не соответствует состояние устройства "сканируем". На этой платформе все предельно прямо,
				//если параметр запуска сканирования равен true, то читалка запустится и потом выключится
				//от нажатия на кнопку сканирования вне зависимости нажатая она или отпущена
				//лучше Honeywell этого не довел
				if (!softStarted) {
					this.SoftwareTrigger(true);
					softStarted = true;
				} else {
					this.SoftwareTrigger(false);
					softStarted = false;
				}
			}
		}
		
		/// <summary>
		/// Обработка отпускания клавиши на клавиатуре. Здесь запускается сканер.
		/// </summary>
		protected override void OnGlobalKeyUp(Object sender, View.KeyEventArgs e)
		{
			if (!isTurned)
				return;

			if (e == null || e.Event == null || e.Event.RepeatCount > 0) return;
			
			// Key-up only resets when key-down started the scan, so a release alone never stops a
			// read begun elsewhere.
			if ((int)e.KeyCode == 65535 && softStarted) {
				//Основное отличие устройств на платформе Honeywell в том что нажатию на кнопку скана
				//не соответствует состояние устройства "сканируем". На этой платформе все предельно прямо,
				//если параметр запуска сканирования равен true, то читалка запустится и потом выключится
				//от нажатия на кнопку сканирования вне зависимости нажатая она или отпущена
				//лучше Honeywell этого не довел
				this.SoftwareTrigger(false);
				softStarted = false;
			}
		}
		
		private void SoftwareTrigger(bool flag)
		{
			foreach (BarcodeReader reader in readers) {
				// Every reader gets the flag argument, so key-down and key-up can start and stop
				// the read.
				reader.SoftwareTrigger(flag);
			}
		}

		#endregion

		#region Контроллер сканера

		/// <summary>
		/// Является ли сканер запущенным
		/// </summary>
		public override bool IsTurnedOn
		{
			get { return isTurned; }
		}

		/// <summary>
		/// Запустить сканер
		/// </summary>
		protected override void TurnOnInternal()
		{
			if (!isTurned) {
				if (!created) {
					// The request is kept and applied in OnCreated after Claim succeeds, since no
					// reader exists yet.
					deferredTurnOn = true;
				} else {
					if (readers != null) {
						foreach (BarcodeReader reader in readers) {
							// isTurned becomes true only when at least one reader exists; with an
							// empty list the scanner stays off.
							isTurned = true;
							this.SetTriggerEnabled(reader, true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Остановить сканер
		/// </summary>
		protected override void TurnOffInternal()
		{
			this.TurnOffInternal(false);
		}

		public override void TurnOff()
		{
			// A turn-on still waiting for OnCreated is dropped, so the scanner does not end up on.
			if (!created)
				deferredTurnOn = false;
			base.TurnOff();
		}

		protected void TurnOffInternal(bool force) {
			// force lets a caller push the disable to the readers even when isTurned is already
			// false.
			if (isTurned | force) {
				if (!created) {
					deferredTurnOff = true;
				} else {
					if (readers != null) {
						foreach (BarcodeReader reader in readers) {
							// As with turning on, the flag changes only when a reader is present.
							isTurned = false;
							this.SetTriggerEnabled(reader, false);
						}
					}
				}
			}
		}

		#endregion

		#region Construction

		/// <summary>
		/// Создание и инициализация сканера
		/// </summary>
		public HoneywellEDA50Scanner(Context context) : base()
		{
			readers = new List<BarcodeReader>();
			this.context = context;
			//инициализация сканера
			//она происходит асинхронно, так что в этом методе не понятно как она прошла
			//методом OnCreated определяется, что инициализация сканера закончилась
			AidcManager.Create(context, this);
		}

		/// <summary>
		/// finalizer
		/// </summary>
		~HoneywellEDA50Scanner()
		{
			this.Dispose();
		}

		/// <summary>
		/// Уничтожить
		/// </summary>
		public override void Dispose()
		{			
			if (readers != null) {
				foreach (BarcodeReader reader in readers) {
					reader.Close();		
					RemoveListeners (reader);
					reader.Dispose();
				}
				readers.Clear();
			}
			
			if (manager != null) {
				manager.Dispose();
				manager = null;
			}
			base.Dispose();
		}

		private void AddListeners(BarcodeReader reader)
		{			
			if (reader != null) {
				reader.AddBarcodeListener(this);
				reader.AddTriggerListener (this);
			}
		}
		
		private void RemoveListeners(BarcodeReader reader)
		{
			if (reader != null) {
				reader.RemoveBarcodeListener (this);
				reader.RemoveTriggerListener (this);
			}
		}
		
		private void SetTriggerEnabled(BarcodeReader reader, bool isEnabeld)
		{
			try {
				lock(reader) {
					if (reader != null) {
						string value = isEnabeld ? "autoControl" : "disable";
						reader.SetProperty("TRIG_CONTROL_MODE", value);
					}
				}
			} catch (Exception) {

			}
		}

		#endregion
		
		#region Implemented of AidcManager.ICreatedCallback
		public virtual void OnCreated(AidcManager p0)
		{
			manager = p0;
			//инициализация сканера закончилась
			foreach (BarcodeReaderInfo info in manager.ListBarcodeDevices()) {				
				BarcodeReader reader = manager.CreateBarcodeReader(info.Name);
				// Null readers are still added to the list, so loops over readers elsewhere may
				// meet a null entry.
				readers.Add(reader);
				if (reader != null) {
					this.AddListeners(reader);
					// created turns true on the first non-null reader; a list holding only null
					// entries leaves requests deferred forever.
					created = true;
					if (this.deferredTurnOff) {
						this.deferredTurnOff = false;
						// A turn-off requested before creation is replayed through the base class,
						// which ends in TurnOffInternal once created is set.
						base.TurnOff();
					}
				}
			}
			
			//у читалки есть параметры по умолчанию при первом запуске приложения с читалкой
			//мы их сохраняем в defaultProperties
			if (readers != null && readers.Count > 0) {
				// Stored settings are applied to the device before reading it back, so
				// defaultProperties captures the state after restore, not the factory state.
				this.LoadSystemBarcodeSettings();
				defaultProperties = this.GetSymbologiesEnabling(readers[0]);
				//в будущем при изменении характеристик читалки мы будем сравнивать их
				//с defaultProperties и восстанавливать на случай возникновения ошибок
				SetSymbologiesEnabling(defaultProperties);
			}
			
			foreach (BarcodeReader reader in readers) {
				try {
					//workaround of Honeywell Bug: (added in 3.3.1)
					//http://www.hsmdev.com/forum/showthread.php?tid=1609
					this.SetTriggerEnabled(reader, true);
					reader.Claim();
					if (this.deferredTurnOn) {
						this.deferredTurnOn = false;
						// isTurned is set here without calling SetTriggerEnabled because
						// autoControl was just applied above.
						this.isTurned = true;						
					}
				} catch (Exception e) {
					//article:
					//http://www.hsmdev.com/forum/showthread.php?tid=1609 
					Log.Write(e);
				}
			}
		}
		#endregion
		
		#region Implemented of IBarcodeListener
		public void OnBarcodeEvent(BarcodeReadEvent p0)
		{
			// The base class decides whether to stop after a good read before the result is passed
			// on.
			base.TurnOffAfterSuccessScan();			
			var data = p0.BarcodeData;
			AudioPlayer.PlayBarcode();
			
			base.OnScan(data, this.CodeId2BarcodeType(p0.CodeId), true);
		}
		
		/// <summary>
		/// Maps the reader's one-character code identifier to the app's type; any identifier not
		/// listed, including null, gives Unknown.
		/// </summary>
		private BarcodeType CodeId2BarcodeType(string value)
		{
			//https://www.honeywellaidc.com/lt-Protected/ps_sdk/HoneywellScanner_SDK_UserGuide_FA.pdf
			switch (value) {
					case "A":
						return BarcodeType.AustralianPost;
					case "C":
						return BarcodeType.CanadianPost;
					case "D":
						return BarcodeType.EAN8;
					case "E":
						return BarcodeType.UPCE0;
					// Both "H" and "Q" map to the same type, so the two cannot be told apart after
					// the scan.
					case "H":
						return BarcodeType.ChinesePost20FiveMatrix;
					case "J":
						return BarcodeType.JapanesePost;
					case "K":
						return BarcodeType.NetherlandsKIXCode;
					case "L":
						return BarcodeType.Planet;
					case "P":
						return BarcodeType.Postnet;
					case "Q":
						return BarcodeType.ChinesePost20FiveMatrix;
					case "R":
						return BarcodeType.MicroPDF;
					case "V":
						return BarcodeType.Codablock;
					case "Y":
						return BarcodeType.NEC25;
					case "a":
						return BarcodeType.Codabar;
					case "b":
						return BarcodeType.Code39;
					case "c":
						return BarcodeType.UPCA;
					case "d":
						return BarcodeType.EAN13;
					case "e":
						return BarcodeType.InterleavedOfDigits;
					case "f":
						return BarcodeType.IATAOfDigits;
					case "g":
						return BarcodeType.MSI;
					case "h":
						return BarcodeType.Code11;
					case "i":
						return BarcodeType.Code93;
					case "j":
						return BarcodeType.Code128;
					case "l":
						return BarcodeType.Code49;
					case "m":
						return BarcodeType.MatrixOfDigits;
					case "r":
						return BarcodeType.PDF417;
					case "s":
						return BarcodeType.QRCode;
					case "t":
						return BarcodeType.Telepen;
					case "w":
						return BarcodeType.Datamatrix;
					case "x":
						return BarcodeType.Maxicode;
					case "y":
						return BarcodeType.GS1Composite;
					case "z":
						return BarcodeType.AztecCode;
					case "{":
						return BarcodeType.GS1Databar;
					case "|":
						return BarcodeType.EAN128;
					case "}":
						return BarcodeType.GS1DatabarLimited;
					case "<":
						return BarcodeType.Code32;
					case "?":
						return BarcodeType.KorealPost;
					// These identifiers are listed only to make it plain that they deliberately
					// give Unknown.
					case "B":
					case "M":
					case "N":
					case "T":
					case "q":
					case ",":
					default:
						return BarcodeType.Unknown;
				}
		}
		#endregion
		
		#region Implemented of IBarcodeFailureListener
		public void OnFailureEvent(BarcodeFailureEvent p0)
		{
			// A failed read clears the toggle so the next key-down starts a new scan instead of
			// stopping one.
			if (softStarted) {
				softStarted = false;
			}
		}
		#endregion
		
		#region Implemented of ITriggerListener
		public void OnTriggerEvent(TriggerStateChangeEvent p0) {
			
		}
		#endregion

		#region гестор свойств

		/// <summary>
		/// читает свойства сканера в UAPI
		/// </summary>
		/// <returns>Хэшмап [тип символики, состояние активации]</returns>
		private Dictionary<BarcodeType, bool> GetSymbologiesEnabling(BarcodeReader reader)
		{
			Dictionary<BarcodeType, bool> props = new Dictionary<BarcodeType, bool>();
			try {
				if (reader != null) {
					//если ключи приложения и HH неодинаковые - вылетает ArgumentException
					foreach (KeyValuePair<string, Java.Lang.Object> item in reader.AllProperties) {
						
						BarcodeType type = this.String2BarcodeType(item.Key);
						
						if (type != BarcodeType.Unknown) {
							// The cast assumes every recognised key holds a boolean; a non-boolean
							// value throws and ends the loop through the catch.
							props.Add(type, (bool)item.Value);
						}						
					}					
				}
			} catch (Exception e) {
				Log.Write("Error while read device properties.", e);
			}

			return props;
		}

		/// <summary>
		/// изменяет свойства сканера
		/// </summary>
		/// <param name="props">Хэшмап [тип символики, состояние активации]</param>
		private void SetSymbologiesEnabling(Dictionary<BarcodeType, bool> props)
		{
			try {
				if (readers != null) {
					Dictionary<string, Java.Lang.Object> propNumerator = new Dictionary<string, Java.Lang.Object>();
					foreach (var item in props) {
						var prop = this.BarcodeType2String(item.Key);
						if (!string.IsNullOrEmpty(prop)) {
							propNumerator.Add(prop, item.Value);
						}
					}
					if (propNumerator.Count > 0) {
						foreach (BarcodeReader reader in readers) {
							// All readers get the same map, so they are kept in step with each
							// other.
							reader.SetProperties(propNumerator);
						}
					}
				}
			} catch (Exception e) {
				Log.Write("Error while write device properties.", e);
			}
		}

		/// <summary>
		/// Конвертация тип-значение в тип-значение
		/// </summary>
		/// <param name="name">Имя символики устройства</param>
		/// <param name="value">Значение конфигурации символики</param>
		private System.Tuple<BarcodeType, bool> ConvertProperty(string name, object value)
		{
			var r = new Tuple<BarcodeType, bool>(BarcodeType.Unknown, false);
			var key = this.String2BarcodeType(name);
			if (key != BarcodeType.Unknown) {
				r = new Tuple<BarcodeType, bool>(key, (bool)value);
			}
			
			return r;
		}

		/// <summary>
		/// Конвертация тип-значение в тип-значение
		/// </summary>
		/// <param name="type">Внутренний тип дешифратора</param>
		/// <param name="value">Значение конфигурации символики</param>
		private System.Tuple<string, object> ConvertProperty(BarcodeType type, bool value)
		{
			Tuple<string, object> r = new Tuple<string, object>(string.Empty, new object());
			var f = this.BarcodeType2String(type);
			if (!string.IsNullOrEmpty(f)) {
				r = new Tuple<string, object>(f, value);
			}

			return r;
		}

		/// <summary>
		/// Преобразует встроенный тип дешифратора в он-лайновую строку
		/// </summary>
		/// <param name="type">Встроенный тип дешифратора</param>
		/// <returns>Строка с ключем дешифратора в формате HoneyWell</returns>
		private string BarcodeType2String(BarcodeType type)
		{
			// Returns an empty string for types with no device key; callers test for that to skip
			// the type.
			string name = string.Empty;

			switch (type) {
				case BarcodeType.AztecCode:
					name = "DEC_AZTEC_ENABLED";
					break;
				case BarcodeType.ChinesePost20FiveMatrix:
					name = "DEC_HK25_ENABLED";
					break;
				case BarcodeType.Codabar:
					name = "DEC_CODABAR_ENABLED";
					break;
				case BarcodeType.Codablock:
					name = "DEC_CODABLOCK_A_ENABLED";
					break;
				case BarcodeType.Code11:
					name = "DEC_CODE11_ENABLED";
					break;
				case BarcodeType.Code128:
					name = "DEC_CODE128_ENABLED";
					break;
				case BarcodeType.Code39:
					name = "DEC_CODE39_ENABLED";
					break;
				case BarcodeType.Code93:
					name = "DEC_CODE93_ENABLED";
					break;
				case BarcodeType.CompositeCode:
					name = "DEC_COMPOSITE_ENABLED";
					break;
				case BarcodeType.Datamatrix:
					name = "DEC_DATAMATRIX_ENABLED";
					break;
				case BarcodeType.EAN13:
					name = "DEC_EAN13_ENABLED";
					break;
				case BarcodeType.EAN8:
					name = "DEC_EAN8_ENABLED";
					break;
				case BarcodeType.EAN128:
					name = "DEC_GS1_128_ENABLED";
					break;
				case BarcodeType.HanXin:
					name = "DEC_HANXIN_ENABLED";
					break;
				case BarcodeType.IATAOfDigits:
					name = "DEC_IATA25_ENABLED";
					break;
				case BarcodeType.InterleavedOfDigits:
					name = "DEC_I25_ENABLED";
					break;
				case BarcodeType.ISBT128:
					name = "DEC_C128_ISBT_ENABLED";
					break;
				case BarcodeType.KorealPost:
					name = "DEC_KOREA_POST_ENABLED";
					break;
				case BarcodeType.MatrixOfDigits:
					name = "DEC_M25_ENABLED";
					break;
				case BarcodeType.Maxicode:
					name = "DEC_MAXICODE_ENABLED";
					break;
				case BarcodeType.MicroPDF:
					name = "DEC_MICROPDF_ENABLED";
					break;
				case BarcodeType.MSI:
					name = "DEC_MSI_ENABLED";
					break;
				case BarcodeType.PDF417:
					name = "DEC_PDF417_ENABLED";
					break;
				case BarcodeType.QRCode:
					name = "DEC_QR_ENABLED";
					break;
				case BarcodeType.RSS14:
					name = "DEC_RSS_14_ENABLED";
					break;
				case BarcodeType.RSSExpanded:
					name = "DEC_RSS_EXPANDED_ENABLED";
					break;
				case BarcodeType.RSSLimited:
					name = "DEC_RSS_LIMITED_ENABLED";
					break;
				case BarcodeType.S25:
					name = "DEC_S25_ENABLED";
					break;
				case BarcodeType.Telepen:
					name = "DEC_TELEPEN_ENABLED";
					break;
				case BarcodeType.TLC39:
					name = "DEC_TLC39_ENABLED";
					break;
				case BarcodeType.Trioptic:
					name = "DEC_TRIOPTIC_ENABLED";
					break;
				case BarcodeType.UPCA:
					// This key ends in ENABLE, not ENABLED, and String2BarcodeType uses the same
					// spelling so the two maps stay inverse.
					name = "DEC_UPCA_ENABLE";
					break;
				case BarcodeType.UPCE0:
					name = "DEC_UPCE0_ENABLED";
					break;
				case BarcodeType.UPCE1:
					name = "DEC_UPCE1_ENABLED";
					break;
			}

			return name;
		}

		/// <summary>
		/// Преобразует ключ дешифратора в тип
		/// ВАЖНО: тип используется как индикатор неверного свойства BarcodeType.Unknown
		/// </summary>
		/// <param name="constant">Строка с ключем дешифратора в формате HoneyWell</param>
		/// <returns>Встроенный тип или BarcodeType.Unknown, в случае некорректной строки</returns>
		private BarcodeType String2BarcodeType(string constant)
		{
			// Unknown is the marker for an unrecognised key, so Unknown itself can never be set
			// through these maps.
			var type = BarcodeType.Unknown;
			switch (constant) {
				case "DEC_AZTEC_ENABLED":
					type = BarcodeType.AztecCode;
					break;
				case "DEC_HK25_ENABLED":
					type = BarcodeType.ChinesePost20FiveMatrix;
					break;
				case "DEC_CODABAR_ENABLED":
					type = BarcodeType.Codabar;
					break;
				case "DEC_CODABLOCK_A_ENABLED":
					type = BarcodeType.Codablock;
					break;
				case "DEC_CODE11_ENABLED":
					type = BarcodeType.Code11;
					break;
				case "DEC_CODE128_ENABLED":
					type = BarcodeType.Code128;
					break;
				case "DEC_CODE39_ENABLED":
					type = BarcodeType.Code39;
					break;
				case "DEC_CODE93_ENABLED":
					type = BarcodeType.Code93;
					break;
				case "DEC_COMPOSITE_ENABLED":
					type = BarcodeType.CompositeCode;
					break;
				case "DEC_DATAMATRIX_ENABLED":
					type = BarcodeType.Datamatrix;
					break;
				case "DEC_EAN13_ENABLED":
					type = BarcodeType.EAN13;
					break;
				case "DEC_EAN8_ENABLED":
					type = BarcodeType.EAN8;
					break;
				case "DEC_GS1_128_ENABLED":
					type = BarcodeType.EAN128;
					break;
				case "DEC_HANXIN_ENABLED":
					type = BarcodeType.HanXin;
					break;
				case "DEC_IATA25_ENABLED":
					type = BarcodeType.IATAOfDigits;
					break;
				case "DEC_I25_ENABLED":
					type = BarcodeType.InterleavedOfDigits;
					break;
				case "DEC_C128_ISBT_ENABLED":
					type = BarcodeType.ISBT128;
					break;
				case "DEC_KOREA_POST_ENABLED":
					type = BarcodeType.KorealPost;
					break;
				case "DEC_M25_ENABLED":
					type = BarcodeType.MatrixOfDigits;
					break;
				case "DEC_MAXICODE_ENABLED":
					type = BarcodeType.Maxicode;
					break;
				case "DEC_MICROPDF_ENABLED":
					type = BarcodeType.MicroPDF;
					break;
				case "DEC_MSI_ENABLED":
					type = BarcodeType.MSI;
					break;
				case "DEC_PDF417_ENABLED":
					type = BarcodeType.PDF417;
					break;
				case "DEC_QR_ENABLED":
					type = BarcodeType.QRCode;
					break;
				case "DEC_RSS_14_ENABLED":
					type = BarcodeType.RSS14;
					break;
				case "DEC_RSS_EXPANDED_ENABLED":
					type = BarcodeType.RSSExpanded;
					break;
				case "DEC_RSS_LIMITED_ENABLED":
					type = BarcodeType.RSSLimited;
					break;
				case "DEC_S25_ENABLED":
					type = BarcodeType.S25;
					break;
				case "DEC_TELEPEN_ENABLED":
					type = BarcodeType.Telepen;
					break;
				case "DEC_TLC39_ENABLED":
					type = BarcodeType.TLC39;
					break;
				case "DEC_TRIOPTIC_ENABLED":
					type = BarcodeType.Trioptic;
					break;
				case "DEC_UPCA_ENABLE":
					type = BarcodeType.UPCA;
					break;
				case "DEC_UPCE0_ENABLED":
					type = BarcodeType.UPCE0;
					break;
				case "DEC_UPCE1_ENABLED":
					type = BarcodeType.UPCE1;
					break;
			}
			
			return type;
		}
		#endregion
		
		#region контроллер чтения штрих-кодов
		
		/// <summary>
		/// Сохранить настройки сканера
		/// </summary>
		public override void BackupSymbologySettings() 
		{
			// Only the first reader is read, on the assumption that all readers share the same
			// settings.
			if (readers != null && readers.Count > 0) {
				properties = this.GetSymbologiesEnabling(readers[0]);
			}
		}
		
		/// <summary>
		/// Восстановинить настройки сканера
		/// </summary>
		public override void RestoreSymbologySettings() 
		{
			if (properties != null) {
				SetSymbologiesEnabling(properties);
			}
		}
		
		/// <summary>
		/// Включить чтение штрих-кода по типу
		/// </summary>
		/// <param name="type">Тип штрих-кода</param>
		/// <param name="enableOnlyThis">Флаг "включить только этот штрих-код, остальные выключить"</param>
		public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
		{
			if (readers != null && readers.Count > 0) {				        
		        // With enableOnlyThis, every type the device reports is written, true only for the
		        // requested one; a type the device does not report is not switched on.
		        if (enableOnlyThis) {
		        	var newSettings = GetSymbologiesEnabling(readers[0]);
		        	var props = new Dictionary<BarcodeType, bool>(newSettings.Count);
		        	foreach (var item in newSettings) {
		        		var barcodeType = item.Key;
		        		var newValue = barcodeType == type;
		        		props.Add(barcodeType, newValue);
		        	}
		        	// An empty map, e.g. when reading the device failed, leaves settings untouched
		        	// rather than disabling everything.
		        	if (props.Count > 0) {
				        SetSymbologiesEnabling(props);
				        return;
					}
			    } else {
			        SetEnablingValue(type, true);
			    }
			}
		}
		
		private void SetEnablingValue(BarcodeType type, bool value)
		{
			try
			{
				string prop = this.BarcodeType2String(type);
				if (!string.IsNullOrEmpty(prop)) {
					foreach (BarcodeReader reader in readers) {
						reader.SetProperty(prop, value);
					}
				}
			}
			catch (Exception e)
			{
				Log.Write(string.Format("Error while write device property. BarcodeType = {0}, Value = {1}", type, value), e);
			}
		}

		/// <summary>
		/// Выключить чтение штрих-кода по типу
		/// </summary>
		/// <param name="type">Тип штрих-кода</param>
		public override void DisableBarcodeType(BarcodeType type)
		{
			if (readers != null) {
				SetEnablingValue(type, false);
			}
		}

		/// <summary>
		/// Включить чтение всех штрих-кодов, которые обычно включены по умолчанию.
		/// </summary>
		public override void EnableDefaultBarcodeTypes()
		{
			if (readers != null) {
				// defaultProperties is null until OnCreated has run with at least one reader; the
				// resulting error is caught and logged inside SetSymbologiesEnabling.
				SetSymbologiesEnabling(this.defaultProperties);
			}
		}
		#endregion

		#region Helpers

		private void SaveCurrentSettingsToSystem()
		{
			SettingsStorage storage = new SettingsStorage();
			try {				
				// All device properties are stored as strings; LoadSystemSetting later parses them
				// back as bool, then int, then plain string.
				foreach (KeyValuePair<string, Java.Lang.Object> item in readers[0].AllProperties) {
					storage[item.Key] = item.Value.ToString();
				}
				
				storage.Save();
				// Reloading after saving reapplies the parsed values, so the device and the stored
				// copy agree.
				LoadSystemBarcodeSettings();
				
			} catch (Exception e) {
				Log.Write("HoneywellEDA50Scanner.SaveCurrentSettingsToSystem", e);
			}
		}

		private void LoadSystemBarcodeSettings()
		{
			// Assumes at least one reader; callers check the count before calling.
			BarcodeReader reader = readers[0];
			SettingsStorage storage = new SettingsStorage();

			if (storage.Exists) {
				storage.Load();
				
				// Only keys the device has defaults for are restored, so stored keys the device
				// does not know are ignored.
				foreach (KeyValuePair<string, Java.Lang.Object> item in reader.AllDefaultProperties) {
					this.LoadSystemSetting(reader, item.Key, storage[item.Key]);
				}
				
				// DPR_LAUNCH_BROWSER is restored on its own because it may be absent from the
				// default property list.
				var autoStartActivity = storage["DPR_LAUNCH_BROWSER"];

				if (!string.IsNullOrEmpty(autoStartActivity)) {
					this.LoadSystemSetting(reader, "DPR_LAUNCH_BROWSER", autoStartActivity);
				}
					
				//для случая первого запуска программы
				this.AddDefaultFirstRunSetting(reader, storage);					
			} else {
				// With no stored settings the built-in defaults are applied and the browser launch
				// is switched off.
				this.LoadSettingsDefault();
				this.LoadSystemSetting(reader, "DPR_LAUNCH_BROWSER", "false");
			}
		}
		
		private void AddDefaultFirstRunSetting(BarcodeReader reader, SettingsStorage storage)
		{
			var preference = Android.Support.V7.Preferences.PreferenceManager.GetDefaultSharedPreferences(MainApp.Context);
            string firstRun = preference.GetString("firstrun", "true");
            // Any stored value other than "true" counts as already run, so this runs once per
            // install.
            if (firstRun != "true") {
                return;
            }
		                
            try {
                reader.SetProperty("DPR_LAUNCH_BROWSER", false);
		            if (storage.Exists) {
		            	storage["DPR_LAUNCH_BROWSER"] = "false";
		            	storage.Save();
		            }
            }
            catch(Exception e) {
		            Log.Write("Ошибка установки дефолтного свойства DPR_LAUNCH_BROWSER", e);
            }
		        
            var prefEditor = preference.Edit();      	
            // The flag is cleared even if setting the property failed, so the attempt is not
            // repeated.
            prefEditor.PutString("firstrun", "false");
    		prefEditor.Commit();
		}

		private void LoadSettingsDefault()
		{
			try {
				var reader = readers[0];
				
				this.LoadSystemSetting(reader, "DEC_EAN13_ENABLED", "true");
				this.LoadSystemSetting(reader, "DEC_EAN13_CHECK_DIGIT_TRANSMIT", "true");
				this.LoadSystemSetting(reader, "DEC_EAN13_5CHAR_ADDENDA_ENABLED", "true");
				this.LoadSystemSetting(reader, "DEC_EAN13_2CHAR_ADDENDA_ENABLED", "true");
				
				this.LoadSystemSetting(reader, "DEC_EAN8_ENABLED", "true");
				this.LoadSystemSetting(reader, "DEC_EAN8_CHECK_DIGIT_TRANSMIT", "true");
				
				this.LoadSystemSetting(reader, "DEC_PDF417_ENABLED", "true");
			} catch (Exception e) {
				Log.Write("Ошибка установки дефолтных значений", e);
			}
		}

		/// <summary>
		/// An attempt to load setting. Old Compact accepts UAPI settings in own format
		/// (in POSTSCANACTIONS as 'S->}|| P->}' or in DATASELECTS format as 'D}24,1,3,1,1,24}24') 
		/// and this doesn't look correct here
		/// 
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="name"></param>
		/// <param name="value"></param>
		private void LoadSystemSetting(BarcodeReader reader, string name, string value)
		{
			if (string.IsNullOrEmpty(name)) {
				return;
			}
				
			try
			{
				bool boolValue = false;
				// Parsing order matters: "true" becomes a bool and "5" an int; only what fails
				// both is sent as text, and empty text is skipped.
				if (bool.TryParse(value, out boolValue)) {
					reader.SetProperty(name, boolValue);
					return;
				}
				
				int intValue = 0;
				if (int.TryParse(value, out intValue)) {
					reader.SetProperty(name, intValue);
					return;
				}
				
				if (!string.IsNullOrEmpty(value)) {
					reader.SetProperty(name, value);
				}
			}
			catch (Exception e)
			{
				Log.Write("HoneywellEDA50Scanner.LoadDefaultSetting name = " + name+" value = "+value, e);
			}
		}

		public override bool IsSettingsAvailable
		{
			get
			{
				return true;
			}
		}
		
		public override void ShowSettings()
		{
			if (readers != null && readers.Count > 0) {
				var preferencesIntent = new Intent("com.honeywell.decode.intent.action.EDIT_SETTINGS");
				
				preferencesIntent.PutExtra("barcodeReader", (IParcelable)readers[0]);
				preferencesIntent.PutExtra("activityTitle", "Настройки сканера");
				
				// The handler is attached before the settings screen opens and removed after any
				// result, so it fires once per call.
				AppPreferencesActivity.TheActivity.OnActivityResultEvent += this.OwnerForm_OnActivityResultEvent;
				AppPreferencesActivity.TheActivity.StartActivityForResult(preferencesIntent, 0);
				
				if (readers.Count > 0) {
					var prop = this.GetSymbologiesEnabling(readers[0]);
					// After the screen starts, other readers are made to match the first; with one
					// reader nothing is written.
					if (readers.Count > 1) {
						SetSymbologiesEnabling(prop);
					}
				}
			}
		}

		private void OwnerForm_OnActivityResultEvent(object sender, ActivityResultEventArgs e)
		{
			// Request code 0 matches the code passed to StartActivityForResult in ShowSettings.
			if (e.RequestCode == 0) {
				//workaround of Honeywell Bug: " BarcodeReader has gone away" in logcat
				if (readers != null) {
					try {
						foreach (BarcodeReader r in readers) {
							// Readers are claimed again because the settings screen may have taken
							// them; one failure skips the rest.
							r.Claim();
						}					
					} catch (Exception) {
						
					}
				}
				SaveCurrentSettingsToSystem();
        		LoadSystemBarcodeSettings();
        		// The settings chosen on the screen become the new defaults that
        		// EnableDefaultBarcodeTypes restores.
        		defaultProperties = this.GetSymbologiesEnabling(readers[0]);
			}
			
			AppPreferencesActivity.TheActivity.OnActivityResultEvent -= OwnerForm_OnActivityResultEvent;
		}
		
		public override bool ShowScanButton {
			get { return false; }	
		}
		#endregion

	}
}
