/*
 * Turns a Base64-encoded marking code into the single JSON property that matches its format. The
 * constructor decodes the text to UTF-8, logs at debug level and stores the code in the property
 * chosen by the format. Every other property stays null and is omitted from the output, so the
 * serialized object names exactly one kind of code, or none.
 */
using JetBrains.Annotations;
using Alnotor;
using Alnotor.Compact.Core;
using Alnotor.Warehouse.Compact;
using Newtonsoft.Json;
using System;
using System.Text;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// Код маркировки товара
    /// </summary>
    [PublicAPI]
    [JsonObject(MemberSerialization.OptOut)]
    public class MarkCode
    {
        /// <summary>
        /// Конструктор типа маркировки
        /// </summary>
        /// <param name="mark">Код маркировки</param>
        /// <param name="markFormat">Тип маркировки</param>
        public MarkCode(string mark, CRMarkFormat markFormat)
        {
            // Logs the raw incoming value before any decoding, so a failure in the next step still
            // leaves a trace of the input.
            Log.Write(LR.Get("The mark has arrived: ") + mark, Log.LogType.Debug);
            //Mark в формате Base64, для прохождения его по РК конвертируем в utf8 и заполняем соотвествующее свойство mark
            byte[] rawCodesBase64 = Convert.FromBase64String(mark);
            // Convert.FromBase64String throws FormatException on malformed input and
            // ArgumentNullException on null, so a bad mark ends construction here. UTF-8 decoding
            // replaces invalid byte sequences with U+FFFD instead of failing. For example, an
            // 8-character EAN-8 code arrives as 12 Base64 characters and decodes back to 8, which
            // the Ean8 length rule checks.
            string codeForOnline = Encoding.UTF8.GetString(rawCodesBase64);

            Log.Write(LR.Get("The mark is unconverted: ") + mark, Log.LogType.Debug);
            // Exactly one branch assigns a property, and the length rules differ by kind: 13
            // characters exactly for EAN-13 and at most 38 for Short.
            switch (markFormat)
            {                
                // Unknown has only an upper bound of 32 characters, unlike the fixed-length kinds.
                case CRMarkFormat.Unknown:
                    this.Unknown = codeForOnline;
                    break;
				case CRMarkFormat.Ean8:
                    this.Ean8 = codeForOnline;
                    break;
                case CRMarkFormat.Ean13:
                    this.Ean13 = codeForOnline;
                    break;
                case CRMarkFormat.Itf14:
                    this.Itf14 = codeForOnline;
                    break;
                case CRMarkFormat.Gs10:
                    this.Gs10 = codeForOnline;
                    break;
                // GS1m receives the mark as passed in, still Base64, while every other branch uses
                // the decoded text.
                case CRMarkFormat.GS1m:
                    this.GS1m = mark;
                    break;
                case CRMarkFormat.Short:
                    this.Short = codeForOnline;
                    break;
                case CRMarkFormat.Fur:
                    this.Fur = codeForOnline;
                    break;
                case CRMarkFormat.Egais20:
                    this.Egais20 = codeForOnline;
                    break;
                case CRMarkFormat.Egais30:
                    this.Egais30 = codeForOnline;
                    break;
                // An unlisted format sets nothing, which leaves an object that serializes with no
                // code at all.
                default:
                    break;
                
            }
        }


        /// <summary>
        /// Неизвестный тип упаковки
        /// </summary>
        [JsonProperty("unknown", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(32, "The length of the mark code must be less than 32 characters.")]
        public string Unknown { get; private set; }
        /// <summary>
        /// Код ЕAN-8
        /// </summary>
        [JsonProperty("ean8", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(8, 8, "The length of the mark code must be exactly 8 characters.")]
        public string Ean8 { get; private set; }
        /// <summary>
        /// Код ЕAN-13
        /// </summary>
        [JsonProperty("ean13", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(13, 13, "The length of the mark code should be exactly 13 characters.")]
        public string Ean13 { get; private set; }
        /// <summary>
        /// Код ITF-14
        /// </summary>
        [JsonProperty("itf14", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(14, 14, "The length of the mark code should be exactly 14 characters.")]
        internal string Itf14 { get; private set; }
        /// <summary>
        /// Код GS1.0, GS1.\m\5\1.26
        /// </summary>
        [JsonProperty("gs10", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(38, "The length of the mark code must be less than 38 characters.")]
        public string Gs10 { get; private set; }

		/// <summary>
		/// Like Itf14, this property is internal, yet its JsonProperty attribute still makes
		/// Newtonsoft include it in the output.
		/// </summary>
		[JsonProperty("gs1m", NullValueHandling = NullValueHandling.Ignore)]
        internal string GS1m { get; private set; }
        /// <summary>
        /// Код для остального товара 
        /// </summary>
        [JsonProperty("short", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(38, "The length of the mark code must be less than 38 characters.")]
        public string Short { get; private set; }
        /// <summary>
        /// Код для обуви, меховых изделий
        /// </summary>
        [JsonProperty("fur", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(20, 20, "The length of the mark code must be exactly 20 characters.")]
        public string Fur { get; private set; }
        /// <summary>
        /// Код ЕГАИС 2.0, включая пиво
        /// </summary>
        [JsonProperty("egais20", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(23, 23, "The length of the mark code must be exactly 23 characters.")]
        public string Egais20 { get; private set; }
        /// <summary>
        /// Код ЕГАИС 3.0 для алкогольной продукции
        /// </summary>
        [JsonProperty("egais30", NullValueHandling = NullValueHandling.Ignore)]
        [LocalizedStringLength(14, 14, "The length of the mark code must be exactly 14 characters")]
        public string Egais30 { get; private set; }
    }
}
