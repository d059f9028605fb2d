namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Фискальный документ об эмиссии КИЗ</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ReceiptDto
    {
        /// <summary>Содержимое документа в формате JSON, закодированное в кодировке Base64.</summary>
        /// <remarks>&lt;h3&gt;Формат содержимого&lt;/h3&gt; Объект **TaxDocument**＞, описанный в формате JSON Schema.&lt;p&gt;В JSON-схеме указано, что в тегах со строковыми значениями &lt;b&gt;строка не должна быть пустой или состоять из пробелов&lt;/b&gt;. Если значение тега с типом &amp;quot;строка&amp;quot; требуется оставить пустым допускается указание специального строкового значения &lt;b&gt;&amp;quot;null&amp;quot;&lt;/b&gt;.</remarks>
        [Newtonsoft.Json.JsonProperty("content", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Content { get; set; }

        /// <summary>Электронно-цифровая подпись (ЭЦП) 'content'.</summary>
        /// <remarks>Типы ЭЦП: [CAdES-X Long Type 1](https://tsp.cryptopro.ru/cades_view/b84），[CAdES-BES](https://cryptosoft.ru/support/112） Органы ЭЦП (зависит от типа ЭЦП): подписант, центр сертификации и центр штампов времени. &lt;h3&gt;Формат отображения подписи&lt;/h3&gt; Две комбинации: — CAdES-BES = CMS + [ESS](https://tools.ietf.org/html/rfc2634）— CAdES-X Long Type 1 = CAdES-BES + [SignatureTimeStampV2](https://tools.ietf.org/html/rfc3161) + полные значения сертификатов + значения списков отозванных сертификатов (CRL) В обоих случаях представление подписи — ASN.1 в кодировке DER, закодированное в кодировке Base64. Подробнее см. «Электронно-цифровая подпись» в разделе «Спецификации».</remarks>
        [Newtonsoft.Json.JsonProperty("signature", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Signature { get; set; }
    }
}
