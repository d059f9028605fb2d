namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Пачка фискальных документов об эмиссии КИЗ</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ReceiptsDto
    {
        /// <summary>Список фискальных документов об эмиссии КИЗ.</summary>
        [Newtonsoft.Json.JsonProperty("receipts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ReceiptDto> Receipts { get; set; }
    }
}
