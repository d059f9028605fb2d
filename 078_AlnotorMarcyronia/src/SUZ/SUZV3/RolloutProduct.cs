namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Товар</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RolloutProduct
    {
        /// <summary>Вид сертификата.</summary>
        [Newtonsoft.Json.JsonProperty("certificateDocument", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CertificateDocument { get; set; }

        /// <summary>Дата сертификата.
        /// Пример: 12.01.2020.</summary>
        [Newtonsoft.Json.JsonProperty("certificateDocumentDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CertificateDocumentDate { get; set; }

        /// <summary>Номер сертификата.</summary>
        [Newtonsoft.Json.JsonProperty("certificateDocumentNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CertificateDocumentNumber { get; set; }

        /// <summary>GTIN товара.</summary>
        [Newtonsoft.Json.JsonProperty("code", Required = Newtonsoft.Json.Required.Always)]
        public string Code { get; set; }

        /// <summary>Код ТНВЭД.</summary>
        [Newtonsoft.Json.JsonProperty("tnvedCode", Required = Newtonsoft.Json.Required.Always)]
        public string TnvedCode { get; set; }
    }
}
