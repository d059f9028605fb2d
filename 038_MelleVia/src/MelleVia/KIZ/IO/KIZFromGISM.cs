using System;
using System.Text.RegularExpressions;
using MelleVia.KIZ.IO.Helpers;
using MelleVia.KIZ.IO.JsonConverters;
using HtmlAgilityPack;
using Newtonsoft.Json;

namespace MelleVia.KIZ.IO
{
    /// <summary>
    /// КИЗ с признаком маркировки
    /// </summary>
    public class KIZFromGISM
    {
        /// <summary>
        /// КИС
        /// </summary>
        public string kiz { get; set; }

        /// <summary>
        /// TagId в hex-формате
        /// </summary>
        public string tidsgtin { get; set; }

        [JsonConverter(typeof(SimpleDateTimeConvertor))]
        public DateTime InsertDate { get; set; }

        /// <summary>
        /// Описание категории предмета расчета (в соответствии со служебным справочником.)
        /// </summary>
        public string CategoryDescription { get; set; }

        /// <summary>
        /// Полное наименование участника оборота указавшего GTIN в «Потребительской упаковке»
        /// </summary>
        public string EmitentName { get; set; }

        /// <summary>
        /// Полное наименование участника оборота на которого зарегистрирован(-о) КИ
        /// </summary>
        public string OwnerName { get; set; }

        /// <summary>
        /// Описание PLUM-сообщения
        /// </summary>
        public string Claim { get; set; }

        public bool? ismarked { get; set; }

        /// <summary>
        /// Статус товара
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Название товара из «Потребительской упаковки»
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Операция для товара
        /// </summary>
        public string ation { get; set; }

        //--------BIZ Extensions

        /// <summary>
        /// Подписанный номер КИЗ
        /// </summary>
        public string SignNum
        {
            get { return kiz; }
        }

        public string TID
        {
            get
            {
                string snTag = string.Empty;

                // Captures everything up to the first group separator (0x1D) or the end of the
                // string. The pattern can match an empty prefix, so the check passes for any
                // non-null string, and a null tidsgtin throws here.
                if (Regex.IsMatch(tidsgtin, @"^(.*?)(\x1D|$)"))
                {
                    // The first group excludes the separator, so "ABC\x1DXYZ" gives "ABC".
                    // Without a separator the whole string is returned.
                    snTag = Regex.Match(tidsgtin, @"^(.*?)(\x1D|$)").Groups[1].Value;
                }

                return snTag;
            }
        }

        public string SgtinUri
        {
            // Unlike the unmarked record, there is no fallback field here; the result depends only
            // on tidsgtin.
            get { return KIZHelper.GetURI(tidsgtin); }
        }

        public string GTIN
        {
            get { return KIZHelper.GetGTIN(tidsgtin); }
        }

        /// <summary>
        /// Название товара из «Потребительской упаковки», очищенное от html
        /// </summary>
        public string HumanReadableProductName
        {
            get
            {
                if (!string.IsNullOrEmpty(ProductName))
                {
                    var html = new HtmlDocument();
                    // Parsing first and then HTML-decoding the InnerText turns markup such as
                    // "<b>Milk &amp;amp; Co</b>" into "Milk & Co".
                    html.LoadHtml(ProductName);

                    var parsedHtmlBody = html.DocumentNode.InnerText;
                    var humanReadableName = System.Net.WebUtility.HtmlDecode(parsedHtmlBody).Trim();

                    return humanReadableName;
                }
                // Null, not an empty string, for a missing or empty name, so callers must handle
                // null.
                return null;
            }
        }
    }
}
