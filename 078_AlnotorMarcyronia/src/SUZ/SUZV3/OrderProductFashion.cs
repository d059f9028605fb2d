namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrderProductFashion
    {
        /// <summary>Тип запрошенных КИЗ.
        /// Не указывается при загрузке КИЗ.</summary>
        [Newtonsoft.Json.JsonProperty("cisType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public System.Nullable<OrderProductFashionCisType> CisType { get; set; }

        /// <summary>ИНН экспортера.</summary>
        [Newtonsoft.Json.JsonProperty("exporterTaxpayerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExporterTaxpayerId { get; set; }

        /// <summary>GTIN товара.</summary>
        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Always)]
        public string Gtin { get; set; }

        /// <summary>Количество запрошенных КИЗ.</summary>
        [Newtonsoft.Json.JsonProperty("quantity", Required = Newtonsoft.Json.Required.Always)]
        public int Quantity { get; set; }

        /// <summary>Способ формирования серийных номеров.</summary>
        [Newtonsoft.Json.JsonProperty("serialNumberType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderProductFashionSerialNumberType SerialNumberType { get; set; }

        /// <summary>Список серийных номеров для заказа с типом SELF_MADE.</summary>
        [Newtonsoft.Json.JsonProperty("serialNumbers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> SerialNumbers { get; set; }

        /// <summary>Номер сервисного кода кода маркировки.
        /// Обязательный параметр для кодов из пула скидочной карты легкой промышленности (обуви),
        /// для остальных товаров не заполняется.</summary>
        [Newtonsoft.Json.JsonProperty("stickerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StickerId { get; set; }

        /// <summary>Id шаблона этикетки.</summary>
        [Newtonsoft.Json.JsonProperty("templateId", Required = Newtonsoft.Json.Required.Always)]
        public int TemplateId { get; set; }
    }
}
