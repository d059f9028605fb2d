namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Импорт</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RolloutImport
    {
        /// <summary>Код таможенного органа.</summary>
        [Newtonsoft.Json.JsonProperty("customsCode", Required = Newtonsoft.Json.Required.Always)]
        public string CustomsCode { get; set; }

        /// <summary>Код решения.</summary>
        [Newtonsoft.Json.JsonProperty("decisionCode", Required = Newtonsoft.Json.Required.Always)]
        public int DecisionCode { get; set; }

        /// <summary>Дата таможенной декларации.
        /// Пример: 12.01.2020.</summary>
        [Newtonsoft.Json.JsonProperty("declarationDate", Required = Newtonsoft.Json.Required.Always)]
        public string DeclarationDate { get; set; }

        /// <summary>Номер таможенной декларации.</summary>
        [Newtonsoft.Json.JsonProperty("declarationNumber", Required = Newtonsoft.Json.Required.Always)]
        public string DeclarationNumber { get; set; }
    }
}
