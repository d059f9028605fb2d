namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>
    /// One product line of an emission order. Quantity and TemplateId are non-nullable ints, so
    /// leaving them unset sends 0 rather than omitting them. SerialNumbers is used only with
    /// SELF_MADE serial numbers and is left out when null. Mrp and StickerId are sent only for the
    /// discount-card code pool; null values are dropped from the JSON. CisType is nullable so it
    /// can be left out when codes are loaded.
    /// </summary>
    public class OrderProductOtp
    {
        /// <summary>Тип запрошенных КИЗ.
        /// Не указывается при загрузке КИЗ.</summary>
        [Newtonsoft.Json.JsonProperty("cisType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public System.Nullable<OrderProductOtpCisType> CisType { get; set; }

        /// <summary>GTIN товара.</summary>
        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Always)]
        public string Gtin { get; set; }

        /// <summary>Маркетинговый код.</summary>
        /// <remarks>Обязательный параметр для кодов из пула скидочной карты легкой промышленности (обуви).
        /// Для остальных товаров не заполняется.</remarks>
        [Newtonsoft.Json.JsonProperty("mrp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Mrp { get; set; }

        /// <summary>Количество запрошенных КИЗ.</summary>
        [Newtonsoft.Json.JsonProperty("quantity", Required = Newtonsoft.Json.Required.Always)]
        public int Quantity { get; set; }

        /// <summary>Способ формирования серийных номеров.</summary>
        [Newtonsoft.Json.JsonProperty("serialNumberType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderProductOtpSerialNumberType SerialNumberType { get; set; }

        /// <summary>Список серийных номеров для заказа с типом SELF_MADE.</summary>
        [Newtonsoft.Json.JsonProperty("serialNumbers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> SerialNumbers { get; set; }

        /// <summary>Номер сервисного кода КИЗ.</summary>
        /// <remarks>Обязательный параметр для кодов из пула скидочной карты, для остальных товаров не заполняется.</remarks>
        [Newtonsoft.Json.JsonProperty("stickerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StickerId { get; set; }

        /// <summary>Id шаблона этикетки.</summary>
        [Newtonsoft.Json.JsonProperty("templateId", Required = Newtonsoft.Json.Required.Always)]
        public int TemplateId { get; set; }
    }
}
