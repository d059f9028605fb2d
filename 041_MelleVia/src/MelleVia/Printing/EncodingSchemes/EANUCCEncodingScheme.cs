using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;

using MelleVia.Printing.Management;
using Alnotor.GS1;
using MelleVia;
using MelleVia.ISO;
using Alnotor.Warehouse;
using Ean128 = Alnotor.GS1.Ean128;

namespace MelleVia.Printing.EncodingSchemes
{
	/// <summary>
	/// Схема кодирования в тег EAN/UCC-кодов
	/// </summary>
	[ComVisible(false)]
	public class EANUCCEncodingScheme : EncodingScheme
	{
		private EANUCCEncodingSchemeEditor _editor;

		#region Свойство Id (перегрузка)

		/// <summary>
		/// Схема по шаблону
		/// </summary>
		public override string Id { get; protected set; }

		#endregion

		#region Свойство Name (перегрузка)

		/// <summary>
		/// Имя схемы
		/// </summary>
		public override string Name { get { return GetName(); } protected set { /* none */ } }

		#endregion

		#region Свойство LicenseLimitationKeys (перегрузка)

		/// <summary>
		/// Вернуть признаки лицензионных ограничителей
		/// </summary>
		public override string[] LicenseLimitationKeys { get { return DefaultLicenseLimitationKeys; } }

		/// <summary>
		/// Ограничители лицензии для этой схемы кодирования (для статического использования)
		/// </summary>
		public static string[] DefaultLicenseLimitationKeys { get { return new string[] { "ansi" }; } }

		#endregion

		#region Свойство NeedReadTID (перегрузка)

		/// <summary>
		/// В библиотеке всегда хотят читать TID
		/// </summary>
		public override bool NeedReadTID { get { return true; } }

		#endregion

		#region Методы IsEditable и GetEditor (перегрузка)

		/// <summary>
		/// Варианты схемы редактируемы, сама схема - нет
		/// </summary>
		/// <returns>Истина, если экземпляр объекта является вариантом, схема фиксирована</returns>
		public override bool IsEditable()
		{
			// Only the fixed EAN128 variation is locked; the configurable variation and any other
			// Id can be edited.
			if (Id == "EANUCC01")
				return false;

			// варианты схемы - редактируемы
			return true;
		}

		/// <summary>
		/// Возвращает редактор экземпляра этого объекта
		/// </summary>
		/// <returns>Экземпляр редактора, подходящего для этого объекта</returns>
		public override IEncodingSchemeEditor GetEditor()
		{
			// The editor is created once and bound to this instance, so later calls return the
			// same editor with its state.
			if (_editor == null)
			{
				_editor = new EANUCCEncodingSchemeEditor();
				_editor.Init(this);
			}

			return _editor;
		}

		#endregion

		#region Конструкторы

		/// <summary>
		/// Template texts used by GetEan128FromTemplates; an empty list disables template parsing
		/// in Encode.
		/// </summary>
		List<string> barcodeTemplatesForParse = new List<string>();

		/// <summary>
		/// Конструктор схемы - публичный, без параметров
		/// </summary>
		public EANUCCEncodingScheme()
		{
			this.Description = "http://labels.example";
			// Both constructors enable plain EAN-128 parsing by default, so a new scheme reads GS1
			// barcodes without templates.
			EncodeFromEAN128 = true;
		}

		/// <summary>
		/// Конструктор схемы - приватный, предназначен для создания упаковщиков
		/// </summary>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="encodingObject"></param>
		private EANUCCEncodingScheme(string id, string name, string encodingObject)
		{
			Id = id;
			Name = name;
			EncodingObject = encodingObject;
			HelpURL = "http://labels.example";
			EncodeFromEAN128 = true;
		}

		#endregion

		#region Свойства IsSupportEncoding

		public List<string> BarcodeTemplatesForParse { get { return this.barcodeTemplatesForParse; } }

		/// <summary>
		/// Имеет смысл декодировать штрихкод как стандартный EAN-128?
		/// </summary>
		public bool EncodeFromEAN128 { get; set; }

		#endregion

		#region Перегрузка метода Encode - Получить TID, изображение этикетки - вернуть TID и EPC

		/// <summary>
		/// Built-in variations share one class and differ only by Id; GetName and IsEditable branch
		/// on these Ids.
		/// </summary>
		internal static IEnumerable<EncodingScheme> GetDefaultVariations()
		{
			return new List<EncodingScheme>
			{
				new EANUCCEncodingScheme("EANUCC01", "EANUCC по EAN128", "по EAN128"),
				new EANUCCEncodingScheme("EANUCC02", "EANUCC под настройку", "под настройку"),
			};
		}

		/// <summary>
		/// Name has an empty setter, so the name passed to the private constructor is dropped and
		/// derived from Id here.
		/// </summary>
		private string GetName()
		{
			if (Id == "EANUCC01") return "EANUCC по EAN128";
			if (Id == "EANUCC02") return "EANUCC под настройку";

			return "EANUCC";
		}

		/// <summary>
		/// Удаляет нечитаемые символы из штрихкода
		/// </summary>
		/// <param name="textBarcode"></param>
		/// <returns></returns>
		private string TrimEan128Text(string textBarcode)
		{
			StringBuilder sb = new StringBuilder();

			foreach (char c in textBarcode)
			{
				int i = (int)c;
				// Drops control characters below 32, except group separators that end
				// variable-length fields, before the text is parsed.
				if (i < 32 && i != 29)
					continue;

				sb.Append(c);
			}

			return sb.ToString();
		}

		private Alnotor.GS1.Ean128[] GetEan128RawStrings(ZXing.Result[] barcodes)
		{
			if (barcodes == null)
				return null;

			List<Alnotor.GS1.Ean128> arrChecked = new List<Ean128>();

			foreach (ZXing.Result sBar in barcodes)
			{
				// A barcode that fails to parse is skipped silently so one bad barcode does not
				// stop the others.
				try
				{
					string checkString = TrimEan128Text(sBar.Text);
					Alnotor.GS1.Ean128 res = Alnotor.GS1.Ean128.Parse(checkString);
					if (res != null)
						arrChecked.Add(res);
					else
						AppLog.Write("Невозможно распознать EAN-128 строку: '" + checkString + "'");
				}
				catch { /* do nothing */ }
			}

			// Returns an empty array, not null, when no barcode parsed.
			return arrChecked.ToArray();
		}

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

			// Texts of every decoded barcode are kept for the result, whether or not they held GS1
			// data.
			string[] barcodesAll = allBarcodes.Select(x => x.Text).ToArray();

			List<Ean128> findedEan128 = new List<Ean128>();

			if (EncodeFromEAN128)
			{
				Ean128[] ean128FromBarcode = GetEan128RawStrings(allBarcodes);

				if (ean128FromBarcode != null)
					findedEan128.AddRange(ean128FromBarcode);
			}

			// Results from direct parsing and from templates are appended, so one barcode can
			// contribute twice.
			if (BarcodeTemplatesForParse != null && BarcodeTemplatesForParse.Count > 0)
			{
				Ean128[] ean128FromTemplates = GetEan128FromTemplates(allBarcodes);
				if (ean128FromTemplates != null)
					findedEan128.AddRange(ean128FromTemplates);
			}

			if (findedEan128.Count > 0)
				return EncodeEAN128(tid, label, findedEan128, barcodesAll);

			AppLog.Write("В штрихкоде не найдено корректных штрихкодов Ean128");
			return null;
		}

		private Ean128[] GetEan128FromTemplates(ZXing.Result[] barcodes)
		{
			List<TemplateDescription> templates = new List<TemplateDescription>();

			foreach (string templText in BarcodeTemplatesForParse)
			{
				TemplateDescription td = TemplateParser.ProcessTemplate(templText);
				if (td != null)
					templates.Add(td);
			}
			// If no template text could be processed there is nothing to match against.
			if (templates.Count == 0)
				return null;

			List<Ean128> res = new List<Ean128>();

			foreach (ZXing.Result bc in barcodes)
			{
				string barcodeString = bc.Text.Trim();
				foreach (TemplateDescription td in templates)
				{
					ParsingResult parseRes = TemplateParser.Parse(barcodeString, td);

					if (parseRes != null)
					{
						List<Ean128.Entry> entries = new List<Ean128.Entry>();

						// Only captured groups whose names start with "ai" (any case) become
						// entries; the name itself is given to Entry.Create.
						foreach (string pi in parseRes.PatternInfos.Keys.Cast<string>().Where(pi => pi.StartsWith("ai", StringComparison.CurrentCultureIgnoreCase)))
						{
							Ean128.Entry newEntry = Ean128.Entry.Create(pi, parseRes[pi]);
							// Entries with an unrecognised identifier are dropped; a template with
							// none of them does not count as a match.
							if (newEntry.AI != ApplicationIndentifier.None)
								entries.Add(newEntry);
						}

						if (entries.Count > 0)
						{
							Ean128 ean128 = Ean128.FromEntries(entries);
							ean128.SourceBarcode = barcodeString;

							res.Add(ean128);
							// The first matching template wins for this barcode; later templates
							// are not tried.
							break;
						}
					}
				}
			}

			return res.ToArray();
		}

		private EncodingResult EncodeEAN128(RfidTag.TID_BANK tid, Bitmap label, IEnumerable<Ean128> arrEan128, string[] allBarcodes)
		{
			List<string> sourceBarcodes = new List<string>();
			EANUCC uccean = new EANUCC();
			foreach (Ean128 ean128 in arrEan128)
			{
				if (ean128 == null) continue;
				bool fHaveSerialNumber;
				// All parsed barcodes write into the same EANUCC, so a repeated identifier is
				// overwritten by the later barcode.
				if (SetApplicationIdentifiers(uccean, ean128, out fHaveSerialNumber))
				{
					if (!string.IsNullOrEmpty(ean128.SourceBarcode))
						sourceBarcodes.Add(ean128.SourceBarcode);

					// With no serial number on the label, the TID serial value from the tag is
					// used so each tag stays unique.
					if (!fHaveSerialNumber)
					{
						uccean.SetAI(ApplicationIndentifier.AI21, tid.McsSerialValue);
					}
				}
			}

			// Null is returned when no barcode had a source text recorded.
			if (sourceBarcodes.Count == 0)
				return null;

			RfidTag newTag = RfidTag.CreateTag(uccean);

			EncodingResult res = new EncodingResult(newTag, allBarcodes, sourceBarcodes.ToArray());
			return res;
		}

		private bool SetApplicationIdentifiers(EANUCC uccean, Ean128 ean128, out bool fHaveSerialNumber)
		{
			fHaveSerialNumber = false;
			bool fHaveAiWrited = false;
			// Every known identifier is probed; the result is true if at least one value was
			// written.
			foreach (ApplicationIndentifier ai in Enum.GetValues(typeof(ApplicationIndentifier)))
			{
				if (SetApplicationIdentifier(uccean, ean128, ai))
				{
					fHaveAiWrited = true;
					if (ai == ApplicationIndentifier.AI21)
						fHaveSerialNumber = true;
				}
			}

			return fHaveAiWrited;
		}

		private bool SetApplicationIdentifier(EANUCC uccean, Ean128 ean128, ApplicationIndentifier ai)
		{
			string val = ean128.GetValue(ai);
			// Absent or empty values are not written, so they cannot clear a value set earlier.
			if (string.IsNullOrEmpty(val))
				return false;

			uccean.SetAI(ai, val);

			return true;
		}

		protected override ZXing.Result[] Decode(Bitmap image)
		{
			// попытаемся найти eanUcc
			ZXing.Result[] allBarcodes = Decode(image, true, PossibleFormats);
			if (allBarcodes == null)
				return null;

			// Barcodes with empty text are removed so later steps need not check for them.
			return allBarcodes.Where(res => !string.IsNullOrEmpty(res.Text)).ToArray();
		}

		#endregion
	}
}
