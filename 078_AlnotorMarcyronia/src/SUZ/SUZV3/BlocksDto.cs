namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Блоки КИЗ</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BlocksDto
    {
        /// <summary>Номер или список блоков кодов идентификации с указанием количества КИЗ в блоке и дата-время регистрации.</summary>
        [Newtonsoft.Json.JsonProperty("blocks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<BlockDto> Blocks { get; set; }

        /// <summary>GTIN товара.</summary>
        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Always)]
        public string Gtin { get; set; }

        /// <summary>Идентификатор ОМС, в котором зарегистрирован заказ.</summary>
        [Newtonsoft.Json.JsonProperty("omsId", Required = Newtonsoft.Json.Required.Always)]
        public string OmsId { get; set; }

        /// <summary>Номер заказа.</summary>
        [Newtonsoft.Json.JsonProperty("orderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrderId { get; set; }
    }

}
