using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using MelleVia;
using MelleVia.ISO;
using MelleVia.GS1;
using MelleVia.Printing.Management;
using Alnotor.DataCollection.Xml;

namespace MelleVia.Printing.EncodingSchemes
{
	/// <summary>
	/// Кодирующая схема algorithm: Кодирует штрихкод как HEX строку и записывает в EPC память.
	/// </summary>
	public class HexStringEncodingScheme : EncodingScheme
	{
		string _internalName;
		private HEXStringEncodingSchemeEditor _editor;

		#region Статичные данные

		internal static IEnumerable<EncodingScheme> GetDefaultVariations()
		{
			List<EncodingScheme> res = new List<EncodingScheme>();
			HexStringEncodingScheme scheme = new HexStringEncodingScheme();
			scheme.Id = "HEXSTRING";
			res.Add(scheme);

			return res;
		}

		#endregion

		#region Конструктор

		/// <summary>
		/// Создать и инициализировать экземпляр схемы кодирования "HEXSTRING"
		/// </summary>
		public HexStringEncodingScheme()
		{
			EncodingObject = "";
		}

		#endregion

		#region Свойство Id

		/// <summary>
		/// Схема декодирования не имеет как таковой Id - только вариации
		/// </summary>
		public override string Id { get; protected set; }

		#endregion

		#region Свойство Name

		private EncodePaddingType _paddingType = EncodePaddingType.Left;
		private int _paddingWordCount = 6;

		/// <summary>
		/// Читабельное наименование кодирующей схемы
		/// </summary>
		[XmlSerializable(XmlSerializationType.None)]
		public override string Name { get { return "Печать с кодированием HEX-строки"; } protected set { _internalName = value; } }

		#endregion

		#region Свойство LicenseLimitationKeys

		/// <summary>
		/// Вернуть признаки лицензионных ограничителей
		/// </summary>
		[XmlSerializable(XmlSerializationType.None)]
		public override string[] LicenseLimitationKeys { get { return DefaultLicenseLimitationKeys; } }

		/// <summary>
		/// Ограничители лицензии для этой схемы кодирования (для статического использования)
		/// </summary>
		public static string[] DefaultLicenseLimitationKeys { get { return new string[] { "custom" }; } }

		/// <summary>
		/// Вернуть признаки лицензионных ограничителей
		/// </summary>
		public override string[] GetLicenseLimitationKeysByPCEPC(string pcEPC)
		{
			// The order of checks decides the licence key when one EPC decodes under more than one
			// format.
			if (IsCorrectSGTIN(pcEPC))
				return SGTINEncodingScheme.DefaultLicenseLimitationKeys;
			if (IsCorrectANSI(pcEPC))
				return ANSIEncodingScheme.DefaultLicenseLimitationKeys;
			if (IsCorrectEANUCC(pcEPC))
				return EANUCCEncodingScheme.DefaultLicenseLimitationKeys;
			return null;
		}

		private bool IsCorrectSGTIN(string pcEPC)
		{
			try
			{
				// The first four hex characters are the PC word; the rest is the EPC. A string
				// shorter than four fails and returns false.
				string epc = pcEPC.Substring(4);
				MelleVia.GS1.Epc res = MelleVia.GS1.Epc.Decode(epc, true);
				if (res == null)
					return false;

				return res.SGTIN != null;
			}
			catch (Exception) // на случай ошибок конвертации
			{}

			return false;
		}

		private bool IsCorrectANSI(string pcEPC)
		{
			try
			{
				string epc = pcEPC.Substring(4);
				Uii res = Uii.Decode(epc);
				if (res == null)
					return false;

				return res is ANSI.AnsiUii;
			}
			catch (Exception) // на случай ошибок конвертации
			{ }

			return false;
		}

		private bool IsCorrectEANUCC(string pcEPC)
		{
			try
			{
				string epc = pcEPC.Substring(4);
				// Any EPC that EANUCC.Decode accepts without throwing counts as EANUCC.
				EANUCC res = EANUCC.Decode(new BitStream(epc), Afi.Unknown);
				if (res == null)
					return false;

				return res != null;
			}
			catch (Exception) // на случай ошибок конвертации
			{ }

			return false;
		}

		#endregion

		#region Свойство NeedReadTID

		/// <summary>
		/// Метод кодирования EPC в HEX строке не требует TID памяти
		/// </summary>
		public override bool NeedReadTID { get { return false; } }

		#endregion

		#region Свойство BarcodeNumber

		/// <summary>
		/// Какой бар код нужно кодировать?
		/// </summary>
		public int BarcodeNumber { get; set; }

		#endregion

		#region Свойство PaddingType

		/// <summary>
		/// Тип дополнения кодируемой строки
		/// </summary>
		public EncodePaddingType PaddingType
		{
			get { return _paddingType; }
			set { _paddingType = value; }
		}

		#endregion

		#region Свойство PaddingWordCount

		/// <summary>
		/// Количество слов, до которого дополняется кодируемая строка
		/// </summary>
		public int PaddingWordCount
		{
			get { return _paddingWordCount; }
			set { _paddingWordCount = value; }
		}

		#endregion

		#region Метод Encode (перегрузка)

		/// <summary>
		/// Упаковать заданные данные в новый тег
		/// </summary>
		/// <param name="tid">TID памяти, или TID представление тега для записи</param>
		/// <param name="label">Этикетка для декодирования</param>
		/// <returns>Данные для записи, или null, если кодирование данных невозможно</returns>
		public override EncodingResult Encode(RfidTag.TID_BANK tid, Bitmap label)
		{
			ZXing.Result[] allBarcodes = Decode(label);
			if (allBarcodes == null)
				return null;

			// BarcodeNumber is a zero-based index into the decoded barcodes in the order Decode
			// returns them.
			if (BarcodeNumber >= allBarcodes.Length)
			{
				AppLog.Write("На этикетке не обнаружен штрихкод с номером " + BarcodeNumber);
				return null;
			}

			string encoding = allBarcodes[BarcodeNumber].Text;
			return EncodeInternal(allBarcodes, encoding);
		}

		#endregion

		private EncodingResult EncodeInternal(ZXing.Result[] allBarcodes, string encoding)
		{
			// The text is padded with '0' to whole 16-bit words of four hex digits, e.g. "12345"
			// becomes "12345000".
			while (encoding.Length % 4 != 0)
				encoding += "0";

			switch (PaddingType)
			{
				case EncodePaddingType.Left:
				{
					// Whole zero words are added until the text reaches PaddingWordCount words;
					// with the default 6, "1234" becomes twenty zeros then "1234". Longer text is
					// never cut.
					while (encoding.Length < 4*PaddingWordCount)
						encoding = "0000" + encoding;
				}
				break;

				case EncodePaddingType.Right:
				{
					while (encoding.Length < 4*PaddingWordCount)
						encoding += "0000";
				}
				break;
			}

			// The PC length field is set from the word count after padding, so it matches the EPC
			// written.
			short pc = RfidTag.EPCUII_BANK.PC_FIELD.CreateLengthPCBits(encoding.Length / 4);
			// The PC word is prefixed as four uppercase hex digits to form the PC+EPC string for
			// the tag.
			string pcEPC = pc.ToString("X4") + encoding;
			RfidTag newTag = RfidTag.CreateTagByPcPlusTagIdHex(pcEPC);

			EncodingResult res = new EncodingResult(newTag, allBarcodes.Select(b => b.Text).ToArray(), new string[] { encoding });
			res.DirectPCAndTagIdResult = pcEPC;
			return res;
		}

		protected override ZXing.Result[] Decode(Bitmap image)
		{
			ZXing.Result[] allBarcodes = Decode(image, true, PossibleFormats);
			if (allBarcodes == null)
				return null;

			return allBarcodes.Where(res => !string.IsNullOrEmpty(res.Text)).ToArray();
		}

		public override IEncodingSchemeEditor GetEditor()
		{
			if (_editor == null)
			{
				_editor = new HEXStringEncodingSchemeEditor();
				_editor.Init(this);
			}

			return _editor;
		}

		public override bool IsEditable()
		{
			return true;
		}

		public static string GetPaddingTypeDescription(EncodePaddingType type)
		{
			switch(type)
			{
				case EncodePaddingType.None: return "не дополнять";
				case EncodePaddingType.Left: return "дополнять слева";
				case EncodePaddingType.Right: return "дополнять справа";
			}

			// Unknown padding types get an empty description.
			return "";
		}
	}
}
