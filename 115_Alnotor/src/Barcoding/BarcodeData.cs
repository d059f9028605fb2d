using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using Alnotor.Compact.Common;
using Alnotor.DataCollection.Xml;
using Alnotor.Reflect;
using Alnotor.Warehouse;

namespace Alnotor.Barcoding
{
	/// <summary>Объект данных о считанном штрихкоде</summary>
	[Intellisense(true)]
	[DebuggerDisplay("{BarcodeCleared} - ({BarcodeType.ToString()}) {Hardware}")]
	[ComVisible(true)]
	[Guid("79BA43DE-8773-42F7-8E88-1697384A9DD8")]
	[ProgId("Alnotor.Barcoding.BarcodeData")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class BarcodeData : BusinessObject, IXmlSelfSerializable
	{
		/// <summary>
		/// FNC1 is carried in the string as character 232. ClearString and LooksLikeGS1 both match
		/// on this exact value.
		/// </summary>
		private const char FNC1 = (char)232;
		/// <summary>
		/// ASCII GS (29) separates variable-length AI fields. ClearString keeps it unless asked to
		/// remove it.
		/// </summary>
		private const char GroupSeparator = (char)29;

		private readonly Rectangle borderBounds;

		private IPicture _barcodePictureWithBorder;
		private IPicture _cropedBarcodePicture;
		private bool? _isGS1Compatible;

		[Intellisense(false)]
		public BarcodeData(string barcodeRaw, string barcodeRawEx, BarcodeType barcodeType, bool fromHardware, 
			IPicture barcodePicture, Rectangle borderBounds)
			:this(barcodeRaw, barcodeRawEx, barcodeType, fromHardware)
		{
			BarcodePicture = barcodePicture;
			this.borderBounds = borderBounds;
		}

		/// <summary>
		/// Разобранные данные GS1 или null. Заполнено только если <see cref="IsGS1Compatible"/> возвращает истину.
		/// </summary>
		private Ean128 _gs1 = null;

		#region Экстра-свойства

		[XmlSerializable(XmlSerializationType.Disabled)]
		[Intellisense(true, ContextInfo = ContextInfo.BarcodeDecoding)]
		[ReflectionAlias("ИзображениеШтрихкода")]
		public IPicture BarcodePicture { get; private set; }

		[XmlSerializable(XmlSerializationType.Disabled)]
		[Intellisense(true, ContextInfo = ContextInfo.BarcodeDecoding)]
		[ReflectionAlias("ОбрезанноеИзображениеШтрихкода")]
		public IPicture CropedBarcodePicture
		{
			get
			{
				// The crop is built on first use and cached. There is no picture without both an
				// image and a non-empty border.
				if (BarcodePicture == null || borderBounds.IsEmpty)
					return null;
				if (_cropedBarcodePicture == null)
					_cropedBarcodePicture = BarcodePicture.GetCropedPicture(borderBounds.Left, borderBounds.Top, borderBounds.Right, borderBounds.Bottom);

				return _cropedBarcodePicture;
			}
		}

		[XmlSerializable(XmlSerializationType.Disabled)]
		[Intellisense(true, ContextInfo = ContextInfo.BarcodeDecoding)]
		[ReflectionAlias("ИзображениеШтрихкодаСРамкой")]
		public IPicture BarcodePictureWithBorder
        {
			get
			{
				if (BarcodePicture == null || borderBounds.IsEmpty)
					return null;
                if (_barcodePictureWithBorder == null)
                    _barcodePictureWithBorder = BarcodePicture.GetPictureWithRectangleCorners(borderBounds.Left, borderBounds.Top, borderBounds.Right, borderBounds.Bottom);
                return _barcodePictureWithBorder;
            }
        }
		#endregion

		/// <summary>Конструктор без изображения </summary>
		/// <param name="barcodeRaw">Исходное значение штриходка</param>
		/// <param name="barcodeRawEx">Исходное значение штриходка с суффиксом</param>
		/// <param name="barcodeType">Тип штрихкода</param>
		/// <param name="fromHardware">Триггер, установленный в <code>true</code>— значит считан сканером штрихкодов</param>
		[Intellisense(false)]
		public BarcodeData(string barcodeRaw, string barcodeRawEx, BarcodeType barcodeType, bool fromHardware)
		{
			BarcodeRaw = barcodeRaw;
			BarcodeRawEx = barcodeRawEx;
			BarcodeType = barcodeType;
			Hardware = fromHardware;
		}

		/// <summary>Конструктор без суффикса </summary>
		/// <param name="barcodeRaw">Исходное значение штриходка</param>
		/// <param name="barcodeType">Тип штрихкода</param>
		/// <param name="fromHardware">Триггер, установленный в <code>true</code>— значит считан сканером штрихкодов</param>
		[Intellisense(false)]
		public BarcodeData(string barcodeRaw, BarcodeType barcodeType, bool fromHardware)
			: this(barcodeRaw, barcodeRaw, barcodeType, fromHardware)
		{
			// Only software-made GS1 DataMatrix values get FNC1 prepended here; scanner input is
			// left as read. An empty value is left as is, and so is a value that already starts
			// with FNC1, so FNC1 is never added twice.
			if (barcodeType == BarcodeType.GS1_DATAMATRIX && !fromHardware && !string.IsNullOrEmpty(BarcodeRawEx) && BarcodeRawEx[0] != FNC1)
			{
				BarcodeRawEx = String.Format("{0}{1}", FNC1, BarcodeRawEx);
			}
		}

		/// <summary>Конструктор без типа </summary>
		/// <param name="rawBarcode">Исходное значение штриходка</param>
		public BarcodeData(string rawBarcode)
			: this(rawBarcode, BarcodeType.UNKNOWN_TYPE, false)
		{
		}

		/// <summary>Считанный шрихкод, какой есть </summary>
		[ReflectionAlias("ИсходныйШтрихкод")]
		public string BarcodeRaw { get; private set; }

		/// <summary>Считанный шрихкод с суффиксом, какой есть </summary>
		[ReflectionAlias("ИсходныйШтрихкодРасширенный")]
		public string BarcodeRawEx { get; private set; }

		/// <summary>Тип штрихкода </summary>
		[Intellisense(false)]
		[ComVisible(false)]
		public BarcodeType BarcodeType { get; private set; }

		/// <summary>Строковое представление типа штрихкода</summary>
		[ReflectionAlias("ТипШтрихкода")]
		public string StrBarcodeType { get { return BarcodeType.ToString().ToUpper(); } }

		/// <summary>Триггер, установленный в <code>true</code>— значит считан сканером штрихкодов </summary>
		[ReflectionAlias("ШтрихкодСчитанСканером")]
		public bool Hardware { get; private set; }

		/// <summary>Получить очищенный штрихкод.</summary>
		/// <remarks>Из исходного штрихкода будут вырезаны служебные символы, добавленные сканером.</remarks>
		[ReflectionAlias("ОчищенныйШтрихкод")]
		public string BarcodeCleared { get { return ClearString(BarcodeRaw, false, false); } }

		/// <summary>
		/// Возвращает штрихкод, отформатированный таким образом, чтобы его можно было отправить в SMARTS.
		/// </summary>
		[ReflectionAlias("ФорматированныйШтрихкод")]
		public string ScannedBarcodeCompatible { get { if (IsGS1Compatible) return GS1.FormattedBarcode; else return BarcodeRaw; } }

		/// <summary>
		/// Возвращает признак того, что отсканированная этикетка является GS1-совместимой.
		/// </summary>
		[ReflectionAlias("СовместимСGS1")]
		public bool IsGS1Compatible
		{
			get
			{
				// Parsing runs once; later reads use the cached flag and _gs1.
				if (!_isGS1Compatible.HasValue)
					InitializeGS1State(BarcodeRaw);

				return _isGS1Compatible.Value;
			}
		}

		/// <summary>Получить штрихкод в GS1-форматированном виде (с SSCC18, например) как в 1С, например - <para/>
		/// 00000000000000000002 <para/>
        /// 01000000054211108818 <para/>
        /// 10WAREHOUSE <para/>
        /// 11181031 <para/>
		/// 310345600390 <para/>
		/// </summary>
		/// <remarks>Используется также для печати штрихкодов, без FNC1.</remarks>
		[ReflectionAlias("ФорматированныйGS1")]
		public string BarcodeGS1Formatted { get { if (!IsGS1Compatible) return ""; return _gs1.FormattedBarcode; } }

		/// <summary>Получить очищенный от служебных символов штрихкод в нотации GS1, как в 1С.</summary>
		/// <remarks>Используется также для печати штрихкодов, без FNC1.</remarks>
		[ReflectionAlias("ОчищенныйGS1")]
		public string BarcodeGS1Cleared { get { if (!IsGS1Compatible) return ""; return ClearString(BarcodeGS1Printable, true, true); } }

		/// <summary>
		/// Получить штрихкод для печати.
		/// </summary>
		[ReflectionAlias("ШтрихкодGS1ДляПечати")]
		public string BarcodeGS1Printable { get { if (!IsGS1Compatible) return ""; return _gs1.PrintableBarcode; } }

		/// <summary>Получить разобранный на составные части значения в нотации GS1 (для совместимых типов штрихкодов).</summary>
		/// <remarks>Возвращает null, если штрихкод не является GS1-compatible.</remarks>
		[ReflectionAlias("GS1")]
		public Ean128 GS1 
		{ 
			get 
			{
				// The same lazy initialisation as IsGS1Compatible, so GS1 can be read first. It is
				// null when the value is not GS1-compatible.
				if (!_isGS1Compatible.HasValue)
					InitializeGS1State(BarcodeRaw);

				return _gs1;
			}
		}

		/// <summary>
		/// Свойство, определяющее, можно ли получить из штрихкода GTIN (деноминацию, идентифицирующую товар).
		/// </summary>
		[ReflectionAlias("ЕстьGTIN")]
		public bool IsGTINCompatible
		{
			get
			{
				if (!String.IsNullOrEmpty(GTIN))
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Возвращает штрихкод в формате UPC-A, если это возможно.
		/// </summary>
		[ReflectionAlias("UPCA")]
		public string UPCA
		{
			get
			{
				string gtin = GTIN;
				if (!string.IsNullOrEmpty(gtin))
					return EANUPC.GetUPCA(gtin);
				else
					return EANUPC.GetUPCA(BarcodeRaw);
			}
		}

        /// <summary>
		/// Возвращает штрихкод в формате EAN13, если это возможно.
		/// </summary>
		[ReflectionAlias("EAN13")]
		public string EAN13
        {
            get
            {
				string gtin = GTIN;
				if (!string.IsNullOrEmpty(gtin))
					return EANUPC.GetEAN13(gtin);
				else
					return EANUPC.GetEAN13(BarcodeRaw);
			}
        }

        /// <summary>
        /// Возвращает GTIN (14 цифр) для любого EAN-подобного штрихкода. Знак контроля не проверяется.
        /// </summary>
        /// <remarks>Декомпрессия для десяти-символьного EAN-13 не поддерживается.</remarks>
        [ReflectionAlias("GTIN")]
        public string GTIN
        {
            get
            {
				if (IsGS1Compatible)
				{
					var str = GS1.GTIN;
					return str;
				}
                else if (IsTobaccoPack)
                    return BarcodeRaw.Substring(0, 14);
                else if (BarcodeRaw.Length < 8)
                    return "";
                else
                {
                    var src = BarcodeRaw;
                    // Order matters: an already valid GTIN is returned unchanged, then EAN-13 is
                    // padded to 14 digits with one zero, then EAN-8 with six. For example, EAN-8
                    // 00001164 becomes 00000000001164.
                    if (EANUPC.IsGTIN(src)) 
                        return src;

                    string ean13 = EANUPC.GetEAN13(src);
                    if (!string.IsNullOrEmpty(ean13))
                        return "0" + ean13;

                    string ean8 = EANUPC.GetEAN8(src);
					if (!string.IsNullOrEmpty(ean8))
						return "000000" + ean8;
                    else
                        return "";
                }
            }
        }

		/// <summary>
		/// Возвращает значение GTIN, унифицированное под GTIN-14.
		/// Например, если возвращается какое-либо из EAN- или UPC-кодов, он преобразуется в GTIN.
		/// Получим, например, 0 0034965585883 для  EAN-13 00 34-96 55 88 38-3. GS1 заботливо сжал его до 10 цифр - 
		/// был бы он GS1 compliant, был бы он (8)03496558838(3).
		/// Или получим 0 00 00 0011648  для EAN-8  00 00 11 64-8.
		/// Или 0 00 00 8500412  для UPC-A 85004 12003-6.
		/// 
		/// В то же время не трогает GTIN в формате '01'-AI /14 цифровой/ и (к примеру) с '0' впереди, потому что GTIN-14 и так будет.
		/// </summary>
		[ReflectionAlias("GTINBase")]
		public string GTINBase
		{
			get
			{
				string gtin = GTIN;
				if (!string.IsNullOrEmpty(gtin))
				{
					string ean13;

					// If the GTIN reduces to an EAN-13, it is rebuilt as "0" plus those 13 digits,
					// so all EAN/UPC-derived values share one 14-digit form.
					ean13 = EANUPC.GetEAN13(gtin);
					if (!string.IsNullOrEmpty(ean13))
					{
						gtin = "0" + ean13;
					}
					return gtin;
				}
				else
					return gtin;
			}
		}

		/// <summary>
		/// Возвращает штрихкод в формате EAN8, если это возможно.
		/// </summary>
		[ReflectionAlias("EAN8")]
		public string EAN8
		{
			get
			{
				string gtin = GTIN;
				if (!string.IsNullOrEmpty(gtin))
					return EANUPC.GetEAN8(gtin);
				else
					return EANUPC.GetEAN8(BarcodeRaw);
			}
		}

		#region Марки

		[ReflectionAlias("ЭтоМарка")]
		public bool IsMark
		{
			// IsPerfumery, IsTires, IsBike and IsWheelChair all return IsFashionMark. They add no
			// cases of their own and are listed only for completeness.
			get { return IsShoesMark || IsTobaccoMark || IsFashionMark || IsPhotoMark || IsMilkMark || IsPerfumeryMark || IsDrugsMark || IsBeerMark
						 || IsWaterMark || IsTiresMark || IsBikeMark || IsWheelChairMark; }
		}

		/// <summary>
		/// Проверяет, является ли данный штрихкод алкогольной маркой (68, 150 или 151 позиция).
		/// </summary>
		[ReflectionAlias("ЭтоАлкоМарка")]
		public bool IsAlcoMark
		{
			get
			{
				// A 68-character value counts as an alcohol mark only if it starts with two digits
				// then a letter. A length of 150 or 151 counts with no content check.
				if (BarcodeRaw.Length == 68)
				{
					if (char.IsDigit(BarcodeRaw[0]) && char.IsDigit(BarcodeRaw[1]) && char.IsLetter(BarcodeRaw[2]))
						return true;
					else
						return false;
				}
				else if (BarcodeRaw.Length == 150 || BarcodeRaw.Length == 151)
					return true;
				else
					return false;
			}
		}

        /// <summary> 
        /// Проверяет, является ли данный штрихкод маркой табака (ШУ или табачный блок)
        /// </summary>
        [ReflectionAlias("ЭтоТабачнаяМарка")]
        public bool IsTobaccoMark
		{
			get { return IsTobaccoPack || IsTobaccoBox; }
		}

		/// <summary> 
		/// Возвращает короткую маркиру табачной продукции: ШУ или табачного блока 
		/// </summary>
		[ReflectionAlias("КороткаяМаркаТабака")]
		public string TobaccoShortMark
		{
			get { if (IsTobaccoPack) return TobaccoPackShortMark; else if (IsTobaccoBox) return TobaccoBoxShortMark; else return ""; }
		}

		/// <summary> 
		/// Возвращает короткую маркиру табачной продукции: ШУ или табачного блока, с AI 01 и 21 в оболочке 
		/// </summary>
		[ReflectionAlias("КороткаяМаркаТабакаСоСкобками")]
		public string TobaccoShortMarkFormatted
		{
			get { if (IsTobaccoPack) return TobaccoPackShortMarkFormatted; else if (IsTobaccoBox) return TobaccoBoxShortMarkFormatted; else return ""; }
		}

        /// <summary>
        /// Проверяет, является ли данный штрихкод штрихкодом ШУ (штрихкод внутри упаковки, являющийся вариацией GTIN). 
        /// Ему соответствует короткая марка ШУ.
        /// </summary>
		[ReflectionAlias("ЭтоШтрихкодТабачнойУпаковки")]
		public bool IsTobaccoPack
        {
			get
			{
                // A cached result is returned straight away. An empty value returns false without
                // caching, so it is rechecked on each read.
                if (isTobaccoPack.HasValue)
                    return isTobaccoPack.Value;

                if (string.IsNullOrEmpty(BarcodeRaw))
                    return false;

				bool result;
				// A 29-character value whose first 14 characters form a GTIN is a tobacco pack. It
				// is accepted without GS1 parsing, and this early return caches true.
				if (BarcodeRaw.Length == 29)
				{
                    var gtin = BarcodeRaw.Substring(0, 14);
                    if (EANUPC.IsGTIN(gtin))
                    {
                        isTobaccoPack = true;
                        return true;
                    }
				}

				result = false;
				// The other route is a parsed GS1 value with AI 01, 21 (7 chars) and 93 (4 chars)
				// and no AI 8005. The presence of 8005 is what separates a box from a pack.
				if (IsGS1Compatible)
					if (GS1.Contains(1) && GS1.Contains(21) && !GS1.Contains(8005) && GS1.Contains(93))
					{
						if (GS1.GetStringValue("21").Length == 7 && GS1.GetStringValue("93").Length == 4)
							result = true;
					}

				isTobaccoPack = result;
				return isTobaccoPack.Value;
			}
		}
		/// <summary> Возвращает короткую маркиру, ей соответствует штрихкод имеющий 29 символов, и является ШУ. </summary>
		[ReflectionAlias("КороткаяМаркаТабачнойУпаковки")]
		public string TobaccoPackShortMark
		{
			get
			{
				if (!IsTobaccoPack)
					return "";

				// The 29-character form yields its first 25 characters as the short mark, which is
				// the GTIN plus serial without the trailing 4. The Formatted variant returns the
				// same unbracketed text for this form.
				if (BarcodeRaw.Length == 29)
					return BarcodeRaw.Substring(0, 25);

				// This branch is only reached through the GS1 route of IsTobaccoPack, so _gs1 is
				// set here.
				if (_gs1 != null)
				{
					return String.Format("01{0}21{1}", _gs1.GetValue(1), _gs1.GetValue(21));
				}

				return "";
			}
		}

		/// <summary> Возвращает короткую маркиру, ей соответствует штрихкод имеющий 29 символов, и является ШУ, в оболочке AI 01 и 21 </summary>
		[ReflectionAlias("КороткаяМаркаТабачнойУпаковкиСоСкобками")]
		public string TobaccoPackShortMarkFormatted
		{
			get
			{
				if (!IsTobaccoPack)
					return "";

				if (BarcodeRaw.Length == 29)
					return BarcodeRaw.Substring(0, 25);

				if (_gs1 != null)
				{
					return String.Format("(01){0}(21){1}", _gs1.GetValue(1), _gs1.GetValue(21));
				}

				return "";
			}
		}

        /// <summary>
        /// Проверяет, является ли данный штрихкод штрихкодом табачного блока.
        /// </summary>
		[ReflectionAlias("ЭтоШтрихкодТабачногоБлока")]
		public bool IsTobaccoBox
        {
			get
			{
                if (isTobaccoBox.HasValue)
                    return isTobaccoBox.Value;

                if (string.IsNullOrEmpty(BarcodeRaw))
                    return false;

				bool result;

				result = false;
				if (IsGS1Compatible)
					if (GS1.Contains(1) && GS1.Contains(21) && GS1.Contains(8005) && GS1.Contains(93))
					{
						if (GS1.GetStringValue("21").Length == 7 && GS1.GetStringValue("93").Length == 4)
							result = true;
					}

				isTobaccoBox = result;
				return isTobaccoBox.Value;
			}
		}
		/// <summary> Возвращает короткую маркиру табачного блока. </summary>
		[ReflectionAlias("КороткаяМаркаТобачногоБлока")]
		public string TobaccoBoxShortMark
		{
			get
			{
				if (!IsTobaccoBox)
					return "";

				string result = String.Format("01{0}21{1}", _gs1.GetValue(1), _gs1.GetValue(21));
				
				if (_gs1.Contains(8005))
					result += String.Format("8005{0}", _gs1.GetValue(8005));

				return result;
			}
		}

		/// <summary> Возвращает короткую маркиру табачного блока, в оболочке AI 01 и 21 </summary>
		[ReflectionAlias("КороткаяМаркаТобачногоБлокаСоСкобками")]
		public string TobaccoBoxShortMarkFormatted
		{
			get
			{
				if (!IsTobaccoBox)
					return "";

				string result = String.Format("(01){0}(21){1}", _gs1.GetValue(1), _gs1.GetValue(21));

				if (_gs1.Contains(8005))
					result += String.Format("(8005){0}", _gs1.GetValue(8005));

				return result;
			}
		}

        /// <summary>
        /// Проверяет, является ли данный штрихкод маркой одежды/текстиля (66 позиций).
        /// </summary>
		[ReflectionAlias("ЭтоМаркаОдежды")]
		public bool IsFashionMark
        {
			get
			{
                if (isFashion.HasValue)
                    return isFashion.Value;

                if (string.IsNullOrEmpty(BarcodeRaw))
                    return false;

                bool result = false;
                if (IsGS1Compatible)
                {
                    // Fashion and drugs use identical criteria: AI 21 of 13 chars, 91 of 4 and 92
                    // of 44. Both flags are therefore true for the same value, and ShortMark picks
                    // fashion first.
                    if (GS1.Contains(1) && GS1.Contains(21) && GS1.Contains(91) && GS1.Contains(92))
                    {
                        if (GS1.GetStringValue(21).Length == 13 && GS1.GetStringValue(91).Length == 4 && GS1.GetStringValue(92).Length == 44)
                            result = true;
                    }
                }

                isFashion = result;
                return isFashion.Value;
			}
		}
		/// <summary> Подтрока 66-позиционной марки одежды/текстиля </summary>
		[ReflectionAlias("КороткаяМаркаОдежды")]
		public string FashionShortMark
		{
			get
			{
                if (!IsFashionMark)
                    return "";

                return String.Format("01{0}21{1}", _gs1.GetValue(1), _gs1.GetValue(21));
			}
		}

		/// <summary> Подтрока 66-позиционной марки одежды/текстиля с AI 01 и 21 в оболочке </summary>
		[ReflectionAlias("КороткаяМаркаОдеждыСоСкобками")]
		public string FashionShortMarkFormatted
		{
			get
			{
                if (!IsFashionMark)
                    return "";

                return String.Format("(01){0}(21){1}", _gs1.GetValue(1), _gs1.GetValue(21));
			}
		}

        /// <summary>
        /// Проверяет, является ли данный штрихкод маркой парфюмерии (66 позиций).
        /// Эти марки идентичны маркам одежды.
        /// </summary>
		[ReflectionAlias("ЭтоМаркаДухов")]
        public bool IsPerfumeryMark
        {
			get { return IsFashionMark; }
        }
		/// <summary> Подтрока 66-позиционной марки парфюмерии </summary>
		[ReflectionAlias("КороткаяМаркаДухов")]
		public string PerfumeryShortMark
		{
            get { return FashionShortMark; }
        }

		/// <summary> Подтрока 66-позиционной марки парфюмерии с AI 01 и 21 в оболочке </summary>
		[ReflectionAlias("КороткаяМаркаДуховСоСкобками")]
		public string PerfumeryShortMarkFormatted
		{
            get { return FashionShortMarkFormatted; }
        }

		/// <summary>
		/// Проверяет, является ли данный штрихкод маркой обуви (82, 88 позиций).
		/// </summary>
		[ReflectionAlias("ЭтоМаркаОбуви")]
		public bool IsShoesMark
		{
			get
			{
				if (isShoes.HasValue)
					return isShoes.Value;

				if (string.IsNullOrEmpty(BarcodeRaw))
					return false;
				
				bool result = false;
				if (IsGS1Compatible)
				{
					if (GS1.Contains(1) && GS1.Contains(21) && GS1.Contains(91) && GS1.Contains(92))
					{
						// AI 240 is optional for shoes. With or without it, 21 must be 13 chars,
						// 91 must be 4 and 92 must be 88.
						if (GS1.Contains(240))
						{
							if (GS1.GetStringValue("21").Length == 13 && GS1.GetStringValue("91").Length == 4 && GS1.GetStringValue("240").Length == 4 && GS1.GetStringValue("92").Length == 88)
								result = true;
						}
						else
						{
							if (GS1.GetStringValue("21").Length == 13 && GS1.GetStringValue("91").Length == 4 && GS1.GetStringValue("92").Length == 88)
								result = true;
						}
					}
				}

				isShoes = result;
				return isShoes.Value;
			}
		}
		/// <summary> Подтрока 82- или 88-позиционной марки обуви </summary>
		[ReflectionAlias("КороткаяМаркаОбуви")]
		public string ShoesShortMark
		{
			get
			{
				if (!IsShoesMark)
					return "";

				string result = String.Format("01{0}21{1}", _gs1.GetValue(1), _gs1.GetValue(21));
				if (_gs1.Contains(240))
					result += String.Format("240{0}", _gs1.GetValue(240));

				return result;
			}
		}

		/// <summary> Подтрока 82- или 88-позиционной марки обуви с AI 01 и 21 в оболочке </summary>
		[ReflectionAlias("КороткаяМаркаОбувиСоСкобками")]
		public string ShoesShortMarkFormatted
		{
			get
			{
				if (!IsShoesMark)
					return "";

				string result = String.Format("(01){0}(21){1}", _gs1.GetValue(1), _gs1.GetValue(21));
				if (_gs1.Contains(240))
					result += String.Format("(240){0}", _gs1.GetValue(240));

				return result;
			}
		}

        /// <summary>
        /// Проверяет, является ли данный штрихкод маркой лекарства.
        /// </summary>
        [ReflectionAlias("ЭтоМаркаЛекарства")]
        public bool IsDrugsMark
        {
			get
			{
                if (isDrugs.HasValue)
                    return isDrugs.Value;

                if (string.IsNullOrEmpty(BarcodeRaw))
                    return false;

                bool result = false;
                if (IsGS1Compatible)
                {
                    if (GS1.Contains(1) && GS1.Contains(21) && GS1.Contains(91) && GS1.Contains(92))
                    {
                        if (GS1.GetStringValue(21).Length == 13 && GS1.GetStringValue(91).Length == 4 && GS1.GetStringValue(92).Length == 44)
                            result = true;
                    }
                }

                isDrugs = result;
                return isDrugs.Value;
			}
		}
        /// <summary> Подтрока марки товара из категории "Лекарственные препараты" </summary>
		[ReflectionAlias("КороткаяМаркаЛекарство")]
		public string DrugsShortMark
        {
			get
			{
                if (!IsDrugsMark)
                    return "";

                // The drugs short mark is the GTIN followed by the serial, without AI prefixes.
                // The Formatted variant returns the same text.
                return String.Format("{0}{1}", _gs1.GetValue(1), _gs1.GetValue(21));
			}
        }

		/// <summary>
		/// Проверяет, является ли данный штрихкод маркой молока.
		/// </summary>
		[ReflectionAlias("ЭтоМаркаМолока")]
		public bool IsMilkMark
		{
			get
			{
				if (isMilk.HasValue)
					return isMilk.Value;

				if (string.IsNullOrEmpty(BarcodeRaw))
					return false;
				
				bool result = false;
				if (IsGS1Compatible)
				{
					if (GS1.Contains(1) && GS1.Contains(21) && GS1.Contains(93))
					{
						// A milk mark with a date (17 or 7003) needs a 13-char serial and a valid
						// expiry date. Without a date, a serial of 6 or 8 chars is accepted.
						if (GS1.Contains(17) || GS1.Contains(7003))
						{
							if (GS1.GetStringValue(21).Length == 13 && GS1.GetStringValue(93).Length == 4 && GS1.IsValidExpiredDateString)
								result = true;
						}
						else
						{
							if ((GS1.GetStringValue("21").Length == 6 || GS1.GetStringValue("21").Length == 8) && GS1.GetStringValue("93").Length == 4)
								result = true;
						}
					}
				}

				isMilk = result;
				return isMilk.Value;
			}
		}

		/// <summary> Возвращает подтроку марки товара из категории "Молоко и детское питание" </summary>
		[ReflectionAlias("КороткаяМаркаМолоко")]
		public string MilkShortMark
		{
			get
			{
				if (!IsMilkMark)
					return "";

				string result = String.Format("01{0}21{1}", _gs1.GetValue(1), _gs1.GetValue(21));

				if (_gs1.Contains(17))
					result += String.Format("17{0}", _gs1.GetValue(17));

				if (_gs1.Contains(7003))
					result += String.Format("7003{0}", _gs1.GetValue(7003));

				return result;
			}
		}

		#region Экстра-линии

		/// <summary>
		/// Проверяет, является ли данный штрихкод маркой фототоваров, аккумуляторов и батареек (65 позиций).
		/// </summary>
		[ReflectionAlias("ЭтоМаркаФото")]
		public bool IsPhotoMark
		{
			get
			{
				if (isPhoto.HasValue)
					return isPhoto.Value;

				if (string.IsNullOrEmpty(BarcodeRaw))
					return false;
				
				bool result = false;
				if (IsGS1Compatible)
				{
					if (GS1.Contains(1) && GS1.Contains(21) && GS1.Contains(91) && GS1.Contains(92))
					{
						if (GS1.GetStringValue(21).Length == 20 && GS1.GetStringValue(91).Length == 4 && GS1.GetStringValue(92).Length == 44)
							result = true;
					}
				}

				isPhoto = result;
				return isPhoto.Value;
			}
		}
		/// <summary> Возвращает подтроку 65-позиционной марки фототоваров, аккумуляторов и батареек </summary>
		[ReflectionAlias("КороткаяМаркаФото")]
		public string PhotoShortMark
		{
			get
			{
				if (!IsPhotoMark)
					return "";

				return String.Format("01{0}21{1}", _gs1.GetValue(1), _gs1.GetValue(21));
			}
		}

		/// <summary> Возвращает подтроку 65-позиционной марки фототоваров, аккумуляторов и батареек с оболочкой AI 01 и 21 </summary>
		[ReflectionAlias("КороткаяМаркаФотоСоСкобками")]
		public string PhotoShortMarkFormatted
		{
			get
			{
				if (!IsPhotoMark)
					return "";

				return String.Format("(01){0}(21){1}", _gs1.GetValue(1), _gs1.GetValue(21));
			}
		}
        #endregion
        #region Маркировка без идентификаторов

        /// <summary>
        /// Возвращает признак того, что упакован шиномонтажный набор.
        /// </summary>
        [ReflectionAlias("ЭтоМаркаШин")]
        public bool IsTiresMark
        {
            get { return IsFashionMark; }
        }
        /// <summary> Подтрока 66-позиционной маркировки шиномонтажного набора </summary>
        [ReflectionAlias("КороткаяМаркаШин")]
        public string TiresShortMark
        {
            get { return FashionShortMark; }
        }

        /// <summary> Подтрока 66-позиционной маркировки шиномонтажного набора с AI 01 и 21 в оболочке </summary>
        [ReflectionAlias("КороткаяМаркаШинСоСкобками")]
        public string TiresShortMarkFormatted
        {
            get { return FashionShortMarkFormatted; }
        }
        #endregion
        #region Велосипед GS1

        /// <summary>
        /// Возвращает признак того, что упакованы велосипед/велосипедная рама.
        /// </summary>
        [ReflectionAlias("ЭтоМаркаВелосипеда")]
        public bool IsBikeMark
        {
            get { return IsFashionMark; }
        }
        /// <summary> Подтрока 66-позиционной маркировки велосипеда/велосипедной рамы </summary>
        [ReflectionAlias("КороткаяМаркаВелосипеда")]
        public string BikeShortMark
        {
            get { return FashionShortMark; }
        }

        /// <summary> Подтрока 66-позиционной маркировки велосипеда/велосипедной рамы с AI 01 и 21 в оболочке </summary>
        [ReflectionAlias("КороткаяМаркаВелосипедаСоСкобками")]
        public string BikeShortMarkFormatted
        {
            get { return FashionShortMarkFormatted; }
        }
        #endregion
        #region Кресло-коляска GS1

        /// <summary>
        /// Возвращает признак того, что упакованы кресло и/или кресло-коляска.
        /// </summary>
        [ReflectionAlias("ЭтоМаркаКреслаКоляски")]
        public bool IsWheelChairMark
        {
            get { return IsFashionMark; }
        }
        /// <summary> Подтрока 66-позиционной маркировки кресла и/или кресла-коляски </summary>
        [ReflectionAlias("КороткаяМаркаКреслаКоляски")]
        public string WheelChairShortMark
        {
            get { return FashionShortMark; }
        }

        /// <summary> Подтрока 66-позиционной маркировки кресла и/или кресла-коляски с AI 01 и 21 в оболочке </summary>
        [ReflectionAlias("КороткаяМаркаКреслаКоляскиСоСкобками")]
        public string WheelChairShortMarkFormatted
        {
            get { return FashionShortMarkFormatted; }
        }
		#endregion

		#region Вода

		/// <summary>
		/// Проверяет, является ли данный штрихкод маркой воды.
		/// </summary>
		[ReflectionAlias("ЭтоМаркаВоды")]
		public bool IsWaterMark
		{
			get
			{
				if (isWater.HasValue)
					return isWater.Value;

				if (string.IsNullOrEmpty(BarcodeRaw))
					return false;
				
				bool result = false;
				if (IsGS1Compatible)
				{
					// Water and beer exclude 8005, 17 and 7003 so that tobacco boxes and milk are
					// not taken for them. A 13-char beer serial therefore also satisfies the water
					// check.
					if (GS1.Contains(1) && GS1.Contains(21) && !GS1.Contains(8005) && !GS1.Contains(17) && !GS1.Contains(7003) && GS1.Contains(93))
					{
						if (GS1.GetStringValue("21").Length == 13 && GS1.GetStringValue("93").Length == 4)
							result = true;
					}
				}

				isWater = result;
				return isWater.Value;
			}
		}
		/// <summary> Возвращает подтроку марки воды </summary>
		[ReflectionAlias("КороткаяМаркаВоды")]
		public string WaterShortMark
		{
			get
			{
				if (!IsWaterMark)
					return "";

				return String.Format("01{0}21{1}", _gs1.GetValue(1), _gs1.GetValue(21));
			}
		}

		/// <summary> Возвращает подтроку марки воды с AI 01 и 21 в оболочке </summary>
		[ReflectionAlias("КороткаяМаркаВодыСоСкобками")]
		public string WaterShortMarkFormatted
		{
			get
			{
				if (!IsWaterMark)
					return "";

				return String.Format("(01){0}(21){1}", _gs1.GetValue(1), _gs1.GetValue(21));
			}
		}
		#endregion

		#region Пиво

		/// <summary>
		/// Проверяет, является ли данный штрихкод маркой пива.
		/// </summary>
		[ReflectionAlias("ЭтоМаркаПива")]
		public bool IsBeerMark
		{
			get
			{
				if (isBeer.HasValue)
					return isBeer.Value;

				if (string.IsNullOrEmpty(BarcodeRaw))
					return false;
				
				bool result = false;
				if (IsGS1Compatible)
				{
					if (GS1.Contains(1) && GS1.Contains(21) && !GS1.Contains(8005) && !GS1.Contains(17) && !GS1.Contains(7003) && GS1.Contains(93))
					{
						string ai21 = GS1.GetStringValue("21");
						// серийный номер может быть длиной и 13 символов, и 7
						if ((ai21.Length == 13 || ai21.Length == 7) && GS1.GetStringValue("93").Length == 4)
							result = true;
					}
				}

				isBeer = result;
				return isBeer.Value;
			}
		}
		/// <summary> Возвращает подтроку марки пива </summary>
		[ReflectionAlias("КороткаяМаркаПива")]
		public string BeerShortMark
		{
			get
			{
				if (!IsBeerMark)
					return "";

				return String.Format("01{0}21{1}", _gs1.GetValue(1), _gs1.GetValue(21));
			}
		}

		/// <summary> Возвращает подтроку марки пива с AI 01 и 21 в оболочке </summary>
		[ReflectionAlias("КороткаяМаркаПиваСоСкобками")]
		public string BeerShortMarkFormatted
		{
			get
			{
				if (!IsBeerMark)
					return "";

				return String.Format("(01){0}(21){1}", _gs1.GetValue(1), _gs1.GetValue(21));
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Возвращает совокупную короткую марку (с AI 01 и 21), предусмотренную для сканируемой продукции:
		/// ШУ, одежда, обувь, молоко, фототовары, аккумуляторы, батарейки, парфюмерия, пиво, вода.
		/// Если марка не подходит под эти коды - возвращает пустую строку.
		/// </summary>
		[ReflectionAlias("КороткаяМарка")]
		public string ShortMark
		{
			get
			{
				// The order decides the result when several checks match, for example fashion
				// before drugs and photo. The Formatted chain tests water before beer, so a value
				// matching both returns the beer mark here but the water mark there.
				if (IsTobaccoMark)
					return TobaccoShortMark;
				else if (IsFashionMark)
					return FashionShortMark;
				else if (IsShoesMark)
					return ShoesShortMark;
				else if (IsMilkMark)
					return MilkShortMark;
				else if (IsPhotoMark)
					return PhotoShortMark;
				else if (IsPerfumeryMark)
					return PerfumeryShortMark;
				else if (IsBeerMark)
					return BeerShortMark;
				else if (IsWaterMark)
					return WaterShortMark;
				else
					return "";
			}
		}

		/// <summary>
		/// Возвращает короткую кодированную марку, соответствующую продуктам: ШУ, одежда, обувь, молоко, фототовары, аккумуляторы, батарейки, парфюмерия, вода, пиво.
		/// Если марка не подходит под эти коды - возвращает пустую строку.
		/// С AI 01 и 21 в оболочке.
		/// </summary>
		[ReflectionAlias("КороткаяМаркаСоСкобками")]
		public string ShortMarkFormatted
		{
			get
			{
				if (IsTobaccoMark)
					return TobaccoShortMarkFormatted;
				else if (IsFashionMark)
					return FashionShortMarkFormatted;
				else if (IsShoesMark)
					return ShoesShortMarkFormatted;
				else if (IsMilkMark)
					return MilkShortMarkFormatted;
				else if (IsPhotoMark)
					return PhotoShortMarkFormatted;
				else if (IsPerfumeryMark)
					return PerfumeryShortMarkFormatted;
				else if (IsWaterMark)
					return WaterShortMarkFormatted;
				else if (IsBeerMark)
					return BeerShortMarkFormatted;
				else
					return "";
			}
		}

		/// <summary>
		/// Возвращает подтроку марки товара из категории "Лекарственные препараты" (совпадает с <see cref="DrugsShortMark"/>).
		/// </summary>
		[ReflectionAlias("КороткаяМаркаЛекарствоСоСкобками")]
		public string DrugsShortMarkFormatted
		{
			get
			{
				if (!IsDrugsMark)
					return "";

				return String.Format("{0}{1}", _gs1.GetValue(1), _gs1.GetValue(21));
			}
		}

		/// <summary>
		/// Возвращает подтроку марки товара из категории "Молоко и детское питание", всю в оболочке
		/// </summary>
		[ReflectionAlias("КороткаяМаркаМолокоСоСкобками")]
		public string MilkShortMarkFormatted
		{
			get
			{
				if (!IsMilkMark)
					return "";

				string result = String.Format("(01){0}(21){1}", _gs1.GetValue(1), _gs1.GetValue(21));
				
				if (_gs1.Contains(17))
					result += String.Format("(17){0}", _gs1.GetValue(17));
				
				if (_gs1.Contains(7003))
					result += String.Format("(7003){0}", _gs1.GetValue(7003));

				return result;
			}
		}

		/// <summary>Удаляет из строки управляющие символы (по флагам — также FNC1; разделитель GS сохраняется, если не указано иное)</summary>
		private string ClearString(string source, bool removeFNC1, bool removeGs)
		{
			StringBuilder sb = new StringBuilder();

			foreach (char ch in source)
			{
				// Control characters (below space) are dropped, and FNC1 is dropped when
				// removeFNC1 is set. Group separator is kept whenever removeGs is false, because
				// the second operand of the outer OR overrides the filter. So BarcodeCleared keeps
				// GS between AI fields, while BarcodeGS1Cleared removes both FNC1 and GS.
				if (!(ch < ' ' || (removeFNC1 && ch == FNC1)) || (!removeGs && ch == GroupSeparator))
					sb.Append(ch);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Эвристически определить, что на входе — штрихкод в нотации AI, а не традиционные значение/тип-линии.
		/// </summary>
		private bool LooksLikeGS1(string bc)
		{
			if (string.IsNullOrEmpty(bc))
				return false;

			// The symbology decides first. GS1 types always count as GS1 and EAN-13 variants never
			// do. Only other or unknown types fall through to the content heuristics below.
			switch (BarcodeType)
			{
				case BarcodeType.EAN128:
				case BarcodeType.GS1_Databar14:
				case BarcodeType.GS1_DATABAR_Expanded:
				case BarcodeType.GS1_DATABAR_Limited:
				case BarcodeType.GS1_DATABAR_OMNIDIRECTIONAL:
				case BarcodeType.GS1_DATAMATRIX:
				case BarcodeType.GS1_QR:
					return true;

				case BarcodeType.EAN13:
				case BarcodeType.EAN13_2Supps:
				case BarcodeType.EAN13_5Supps:
					return false;
			}

			// Традиционная линия с AI начинается с открывающей скобки.
			if (bc[0] == '(')
				return true;

			// AI отделяются символом FNC1 (232) или управляющими символами.
			foreach (char c in bc)
				if (char.IsControl(c) || c == FNC1)
					return true;

			return false;
		}

		private void InitializeGS1State(string bc)
		{
			// Выполняем базовую проверку формата

			ErrorGS1Compatible = string.Empty;
			// The parse result is only kept when every present key AI (SSCC, GTIN, serial, dates)
			// validates. The first failing check sets ErrorGS1Compatible, and the order of the
			// chain decides which error is reported.
			_gs1 = Ean128.FormatAndParse(bc);
			if (_gs1 != null)
			{
				if (_gs1.ExistSSCC18 && !_gs1.IsValidSSCC18)
					ErrorGS1Compatible = _gs1.ErrorSSCC18;
				else if (_gs1.ExistGtin && !_gs1.IsValidGtin)
					ErrorGS1Compatible = _gs1.ErrorGtin;
				else if (_gs1.ExistSerialNumber && !_gs1.IsValidSerialNumber)
					ErrorGS1Compatible = _gs1.ErrorSerialNumber;
				else if (_gs1.ExistProductionDateString && !_gs1.IsValidProductionDateString)
					ErrorGS1Compatible = _gs1.ErrorProductionDateString;
				else if (_gs1.ExistPackagingDateString && !_gs1.IsValidPackagingDateString)
					ErrorGS1Compatible = _gs1.ErrorPackagingDateString;
				else if (_gs1.ExistExpiredDateString && !_gs1.IsValidExpiredDateString)
					ErrorGS1Compatible = _gs1.ErrorExpiredDateString;
				
				if (!string.IsNullOrEmpty(ErrorGS1Compatible))
					_gs1 = null;
				else
				{
					// Если формат нам подходит, нам осталось определить, является ли этот штрихкод "заведомо GS1" или просто "похож на" .

					if (!LooksLikeGS1(bc))
					{
						// Мы посчитаем штрихкод GS1, если найдем в нем какие-то из следующих значений:
						if (!_gs1.ExistGtin && !_gs1.ExistSSCC18 &&
							!_gs1.ExistSerialNumber && !_gs1.ExistProductionDateString &&
							!_gs1.ExistPackagingDateString && !_gs1.ExistExpiredDateString && !_gs1.ExistQty)
						{
							// Такого не найдено. Это не штрихкод GS1.
							_gs1 = null;
						}
					}
				}
			}
			
			// This is the only place the flag is set. IsGS1Compatible and GS1 both call this
			// lazily on first access, so _gs1 and the flag are always filled together.
			_isGS1Compatible = _gs1 != null;
		}

		#region IXmlSelfSerializable Members

		[Intellisense(false)]
		public BarcodeData(XmlSerializationSchema schema, XmlSerializationFormatter formatter)
		{
			// Only the raw value, type and hardware flag are restored. BarcodeRawEx and the
			// picture stay unset after reading.
			BarcodeRaw = formatter.ReadAttribute(schema, "barcodeRaw");
			string strType = formatter.ReadAttribute(schema, "barcodeType");
			bool isNumber = true;

			// A null type skips the loop with isNumber still true, so int.Parse then throws.
			// Numeric text, including negatives, is cast directly, and anything else is parsed as
			// an enum name case-insensitively.
			if (strType != null)
				foreach (char c in strType)
					if (!char.IsDigit(c) && c != '-')
					{
						isNumber = false;
						break;
					}
			if (isNumber)
				BarcodeType = (BarcodeType)int.Parse(strType);
			else //На случай, если в будущих версия конвертирует строку в число и обратно
				BarcodeType = (BarcodeType)Enum.Parse(typeof(BarcodeType), strType, true); ;

			// Throws if the attribute is missing or not "true"/"false".
			Hardware = bool.Parse(formatter.ReadAttribute(schema, "hardware"));
		}

		[ComVisible(false)]
		[Intellisense(false)]
		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "barcodeRaw", BarcodeRaw);
			// The enum is passed as an object; the reading constructor accepts either numeric or
			// name form.
			formater.WriteAttribute(schema, "barcodeType", BarcodeType);
			formater.WriteAttribute(schema, "hardware", Hardware);
		}

		#endregion

		#region Не в XML

		/// <summary>
		/// Пустая строка - нет ошибки
		/// </summary>
		public string ErrorGS1Compatible
		{
			get;
			private set;
		}
        #endregion

        #region Марки, кэш флагов типа

        // Кэш результатов проверок Is*Mark: каждая проверка выполняется только один раз.
        private bool? isTobaccoPack;
		private bool? isTobaccoBox;
		private bool? isFashion;
		private bool? isShoes;
		private bool? isDrugs;
		private bool? isMilk;
		private bool? isPhoto;
		private bool? isWater;
		private bool? isBeer;

		#endregion
	}
}
