namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Производитель</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RolloutProduced
    {
        /// <summary>ИНН собственника.</summary>
        [Newtonsoft.Json.JsonProperty("ownerInn", Required = Newtonsoft.Json.Required.Always)]
        public string OwnerInn { get; set; }

        /// <summary>ИНН производителя.</summary>
        [Newtonsoft.Json.JsonProperty("producerInn", Required = Newtonsoft.Json.Required.Always)]
        public string ProducerInn { get; set; }

        /// <summary>Тип производства.</summary>
        [Newtonsoft.Json.JsonProperty("productionType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RolloutProducedProductionType ProductionType { get; set; }
    }
}
