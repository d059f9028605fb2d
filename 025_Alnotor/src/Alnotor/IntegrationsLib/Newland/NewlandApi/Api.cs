using Android.Content;

using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;

using System.Collections.Generic;

namespace Alnotor.IntegrationsLib.Newland.NewlandApi
{
	/// <summary>
	/// Реализация интеграции с устройствами Newland с помощью API.
	/// </summary>
	internal static class NewlandApi
	{
		/// <summary>
		/// Объект для отправки интентов.
		/// </summary>
		static IntentHelper _intentsSender;

		/// <summary>
		/// Строка интента для запуска сканирования.
		/// </summary>
		internal const string StartScanIntentAction = "nlscan.action.SCANNER_TRIG";

		/// <summary>
		/// Строка интента для остановки сканирования.
		/// </summary>
		internal const string StopScanIntentAction = "nlscan.action.STOP_SCAN";

		/// <summary>
		/// Разделитель полей GS в GS1128 штрихкоде.
		/// </summary>
		internal const char GS_Delimiter = '\u001d';

		/// <summary>
		/// Инициализация в методе OnCreate.
		/// </summary>
		internal static void Init(Context context)
		{
			// A failure here leaves Sender null, and StartScan, StopScan and every parameter send
			// then throw NullReferenceException.
			try
			{
				_intentsSender = IntentHelper.GetHelper(context);
			}
			catch (System.Exception ex)
			{
				Log.Write(ex);
			}
		}

		/// <summary>
		/// Возвращает объект для отправки интентов.
		/// </summary>
		internal static IntentHelper Sender => _intentsSender;

		/// <summary>
		/// Производит запуск сканирования.
		/// </summary>
		internal static void StartScan()
		{
			_intentsSender.SendIntent(StartScanIntentAction);
		}

		/// <summary>
		/// Производит остановку сканирования.
		/// </summary>
		internal static void StopScan()
		{
			_intentsSender.SendIntent(StopScanIntentAction);
		}

#pragma warning disable S1541 // Methods and properties should not be too complex
#pragma warning disable S1479 // "switch" statements should not have too many "case" clauses

		/// <summary>
		/// Возвращает параметр включения/отключения сканирования указанного типа штрихкодов.
		/// </summary>
		internal static SymbologyParameter BarcodeTypeToParam(BarcodeType barcodeType)
		{
			// Add-on and GS1 variants map to the parameter of their base type; types with no case
			// return null, so callers must check.
			switch (barcodeType)
			{
				case BarcodeType.Code128:
					return SymbologiesConfig.Code128.Enabled;

				case BarcodeType.EAN128:
					return SymbologiesConfig.EAN128.Enabled;

				case BarcodeType.GS1_DataBarLimited:
				case BarcodeType.GS1_DataBarOmniDirectional:
				case BarcodeType.GS1_DataBarStacked:
					return SymbologiesConfig.GS1_DataBar.Enabled;

				case BarcodeType.EAN8:
					return SymbologiesConfig.EAN8.Enabled;

				case BarcodeType.EAN13:
					return SymbologiesConfig.EAN13.Enabled;
				case BarcodeType.EAN13_DopCode2:
					return SymbologiesConfig.EAN13.AddOns.Digit2;
				case BarcodeType.EAN13_DopCode5:
					return SymbologiesConfig.EAN13.AddOns.Digit5;

				case BarcodeType.UPCE:
				case BarcodeType.UPCE1:
					return SymbologiesConfig.UPCE.Enabled;
				case BarcodeType.UPCE_DopCode2:
				case BarcodeType.UPCE1_DopCode2:
					return SymbologiesConfig.UPCE.AddOns.Digit2;
				case BarcodeType.UPCE_DopCode5:
				case BarcodeType.UPCE1_DopCode5:
					return SymbologiesConfig.UPCE.AddOns.Digit5;

				case BarcodeType.UPCA:
					return SymbologiesConfig.UPCA.Enabled;
				case BarcodeType.UPCA_DopCode2:
					return SymbologiesConfig.UPCA.AddOns.Digit2;
				case BarcodeType.UPCA_DopCode5:
					return SymbologiesConfig.UPCA.AddOns.Digit5;

				case BarcodeType.Interleaved2of5:
					return SymbologiesConfig.Interleaved2of5.Enabled;
				case BarcodeType.Industrial25:
					return SymbologiesConfig.Industrial25.Enabled;

				case BarcodeType.Code39:
					return SymbologiesConfig.Code39.Enabled;

				case BarcodeType.Codabar:
					return SymbologiesConfig.Codabar.Enabled;

				case BarcodeType.Code93:
					return SymbologiesConfig.Code93.Enabled;

				case BarcodeType.Code11:
					return SymbologiesConfig.Code11.Enabled;

				case BarcodeType.Plessey:
					return SymbologiesConfig.Plessey.Enabled;

				case BarcodeType.MSI_Plessey:
					return SymbologiesConfig.MSI_Plessey.Enabled;

				case BarcodeType.PDF417:
					return SymbologiesConfig.PDF417.Enabled;
				case BarcodeType.QR:
				case BarcodeType.GS1_QR:
					return SymbologiesConfig.QR.Enabled;
				case BarcodeType.DataMatrix:
				case BarcodeType.GS1_DataMatrix:
					return SymbologiesConfig.DataMatrix.Enabled;
				case BarcodeType.Aztec:
					return SymbologiesConfig.Aztec.Enabled;

				case BarcodeType.MicroPDF417:
					return SymbologiesConfig.MicroPDF417.Enabled;

				case BarcodeType.MicroQR:
					return SymbologiesConfig.MicroQR.Enabled;

				case BarcodeType.Matrix2of5:
					return SymbologiesConfig.Matrix2of5.Enabled;
			}

			return null;
		}

		/// <summary>
		/// Возвращает тип штрихкода из значения, пришедшего из сканера.
		/// Необходимо для определения типов штрихкодов, заканчивающихся на 13 и 70 для отличия дополнительных кодов 2 и 5.
		/// </summary>
		public static BarcodeType NativeToBarcodeType(string barcode, int intBarcodeType)
		{
			// Native type numbers from the scanner; several numbers share one type (3 and 5 both
			// give EAN128) and unknown numbers give NA.
			var barType = intBarcodeType switch
			{ 
				2 => BarcodeType.Code128,
				3 => BarcodeType.EAN128,
				5 => BarcodeType.EAN128,
				6 => BarcodeType.ISBT128,

				7 => BarcodeType.EAN8,
				8 => BarcodeType.EAN13,
				9 => BarcodeType.UPCE,
				10 => BarcodeType.UPCA,

				13 => BarcodeType.Code39,
				14 => BarcodeType.Code93,
				16 => BarcodeType.Codabar,
				22 => BarcodeType.Code32,
				23 => BarcodeType.Coop2of5,
				24 => BarcodeType.Matrix2of5,
				25 => BarcodeType.Industrial25,
				27 => BarcodeType.Code11,
				28 => BarcodeType.MSI_Plessey,
				29 => BarcodeType.Plessey,
				30 => BarcodeType.UKPlessey,
				31 => BarcodeType.PostNet,
				32 => BarcodeType.Planet,
				33 => BarcodeType.Standard3of5,
				35 => BarcodeType.Telepen,
				37 => BarcodeType.Itf14,
				38 => BarcodeType.Itf14,
				39 => BarcodeType.DataLogic2of5,
				40 => BarcodeType.Code2of5,
				44 => BarcodeType.IATA2of5,
				45 => BarcodeType.UPCE1,

				256 => BarcodeType.PDF417,
				257 => BarcodeType.MicroPDF417,
				258 => BarcodeType.QR,
				259 => BarcodeType.MicroQR,
				260 => BarcodeType.Aztec,
				261 => BarcodeType.DataMatrix,
				262 => BarcodeType.Maxicode,
				264 => BarcodeType.HanXin,
				270 => BarcodeType.CodeOne,
				273 => BarcodeType.MicroPDF417,
				274 => BarcodeType.QR, //Нельзя возвращать DataMatrixDM
				275 => BarcodeType.DotCode,

				512 => BarcodeType.KoreaPostCode,

				515 => BarcodeType.Pharmacode,
				516 => BarcodeType.Codablock,

				65535 => BarcodeType.NA,
				_ => BarcodeType.NA
			};

			// Add-ons are told apart by length alone: 13 + 2 = 15 and 13 + 5 = 18 for EAN13; UPC-A
			// uses 12 + 2 = 14 and 12 + 5 = 17; UPC-E/E1 use 8 + 2 = 10 and 8 + 5 = 13. barcode
			// must not be null.
			if (barType == BarcodeType.EAN13 && barcode.Length == 15)
				return BarcodeType.EAN13_DopCode2;

			if (barType == BarcodeType.EAN13 && barcode.Length == 18)
				return BarcodeType.EAN13_DopCode5;

			if (barType == BarcodeType.UPCA && barcode.Length == 14)
				return BarcodeType.UPCA_DopCode2;

			if (barType == BarcodeType.UPCA && barcode.Length == 17)
				return BarcodeType.UPCA_DopCode5;

			if (barType == BarcodeType.UPCE && barcode.Length == 10)
				return BarcodeType.UPCE_DopCode2;

			if (barType == BarcodeType.UPCE && barcode.Length == 13)
				return BarcodeType.UPCE_DopCode5;

			if (barType == BarcodeType.UPCE1 && barcode.Length == 10)
				return BarcodeType.UPCE1_DopCode2;

			if (barType == BarcodeType.UPCE1 && barcode.Length == 13)
				return BarcodeType.UPCE1_DopCode5;

			// A GS separator inside the text marks GS1 content, so DataMatrix and QR get their GS1
			// variant.
			if (barType == BarcodeType.DataMatrix && barcode.Contains(GS_Delimiter))
				return BarcodeType.GS1_DataMatrix;

			if (barType == BarcodeType.QR && barcode.Contains(GS_Delimiter))
				return BarcodeType.GS1_QR;

			return barType;
		}

#pragma warning restore S1541 // Methods and properties should not be too complex
#pragma warning restore S1479 // "switch" statements should not have too many "case" clauses
	}

	/// <summary>
	/// Параметры дополнительных кодов для штрихкодов типов EAN-8, EAN-13, UPC-E, UPC-A.
	/// </summary>
	internal class AddOnParams
	{
		public AddOnParams(string codeId)
		{
			// Each constructor sends its intent at once, so creating AddOnParams enables both
			// add-ons and disables AddonRequired on the device.
			Digit2 = new SymbologyParameter(codeId, "Digit2", typeof(OffOn), OffOn.Enable);
			Digit5 = new SymbologyParameter(codeId, "Digit5", typeof(OffOn), OffOn.Enable);
			AddRequired = new SymbologyParameter(codeId, "AddonRequired", typeof(OffOn), OffOn.Disable);
		}

		internal SymbologyParameter Digit2 { get; private set; }
		internal SymbologyParameter Digit5 { get; private set; }
		internal SymbologyParameter AddRequired { get; private set; }
	}

	/// <summary>
	/// Класс для хранения параметров, влияющих на настройки сканирования.
	/// </summary>
	internal abstract class NewlandParameter
	{
		/// <summary>
		/// Тип параметра.
		/// </summary>
		protected System.Type _type;
		/// <summary>
		/// Значение параметра.
		/// </summary>
		protected object _value;

		/// <summary>
		/// Отправка интента для изменения параметра.
		/// </summary>
		protected abstract bool SendIntent(object value);

		private protected NewlandParameter(System.Type type, object value)
		{
			_type = type;
			_value = value;
		}

		/// <summary>
		/// Тип параметра.
		/// </summary>
		internal System.Type Type => _type;

		/// <summary>
		/// Значение параметра.
		/// </summary>
		internal object Value
		{
			get => _value;
			set
			{
				// The runtime type must equal the declared type exactly; a subclass or boxed int
				// against an enum type throws.
				if (value.GetType() != _type)
				{
					throw new System.InvalidCastException();
				}

				// The stored value changes only when the intent was sent, so Value keeps reporting
				// the last setting that went out.
				if (!SendIntent(value))
				{
					Log.LogCat("Failed to send intent", Log.LogType.Warning);
					Log.Write("Failed to send intent", Log.LogType.Warning);
					return;
				}

				_value = value;
			}
		}
	}

	/// <summary>
	/// Класс для хранения параметров, влияющих на настройки сканирования.
	/// </summary>
	internal class ScannerParameter : NewlandParameter
	{
		private readonly string _extra;

		/// <summary>
		/// Строка интента для параметров общих настроек сканирования.
		/// </summary>
		public const string IntentAction = "ACTION_BAR_SCANCFG";

		public ScannerParameter(string extra, System.Type type, object value) : base(type, value)
		{
			_extra = extra;
		}

		/// <summary>
		/// Дополнительный параметр для интента.
		/// </summary>
		public string Extra => _extra;

		/// <summary>
		/// Отправка интента для изменения параметра.
		/// </summary>
		protected override bool SendIntent(object value)
		{
			// Sends one extra under ACTION_BAR_SCANCFG with the raw value object.
			return NewlandApi.Sender.SendIntent(IntentAction, Extra, value);
		}
	}

	/// <summary>
	/// Класс для хранения параметров символик штрихкодов, влияющих на настройки сканирования.
	/// </summary>
	internal class SymbologyParameter : NewlandParameter
	{
		/// <summary>
		/// Строка интента для параметров символик штрихкодов.
		/// </summary>
		internal const string IntentAction = "ACTION_BARCODE_CFG";

		protected string _codeId;
		protected string _property;

		internal SymbologyParameter(string codeId, string property, System.Type type, object value) : base(type, value)
		{
			_codeId = codeId;
			_property = property;

			// Creating a parameter pushes its default to the device immediately, and the send
			// result is ignored.
			SendIntent(value);
		}

		/// <summary>
		/// Дополнительный параметр для интента.
		/// </summary>
		internal string CodeId => _codeId;

		/// <summary>
		/// Дополнительный параметр для интента.
		/// </summary>
		internal string Property => _property;

		/// <summary>
		/// Отправка интента для изменения параметра.
		/// </summary>
		protected override bool SendIntent(object value)
		{
			// Strings go as is and enums or ints as their number ("1" for value 1); any other
			// type, or an empty string, throws ArgumentException.
			var strValue = string.Empty;

			if (value is string)
			{
				strValue = value.ToString();
			}
			else if (value.GetType().IsEnum || value is int)
			{
				// Unboxing an enum to int only works for int-based enums; another underlying type
				// throws InvalidCastException.
				strValue = ((int)value).ToString();
			}
			if (string.IsNullOrEmpty(strValue))
			{
				throw new System.ArgumentException();
			}

			var extras = new KeyValuePair<string, object>[]
			{
				new KeyValuePair<string, object>("CODE_ID", CodeId),
				new KeyValuePair<string, object>("PROPERTY", Property),
				new KeyValuePair<string, object>("VALUE", strValue)
			};

			return NewlandApi.Sender.SendIntent(IntentAction, extras);
		}

		#region Extra параметры, влияющие на настройки сканирования

		/// <summary>
		/// Параметры для включения/отключения одного кода/обратного кода в режиме сканирования "2 кода".
		/// </summary>
		internal enum CodeNum
		{
			/// <summary>
			/// 1 код в режиме "2 кода".
			/// </summary>
			One = 1,

			/// <summary>
			/// 2 код в режиме "2 кода".
			/// </summary>
			Two = 2
		}

		/// <summary>
		/// Параметры для выбора режима сканирования инверсных кодов.
		/// </summary>
		internal enum InverseCodes
		{
			/// <summary>
			/// Только положительный код.
			/// </summary>
			RegularOnly = 0,

			/// <summary>
			/// Только обратный код.
			/// </summary>
			InverseOnly = 1,

			/// <summary>
			/// В обоих случаях.
			/// </summary>
			Both = 2
		}

		#endregion
	}
}
