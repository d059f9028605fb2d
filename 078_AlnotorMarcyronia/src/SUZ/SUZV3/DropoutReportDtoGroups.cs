namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    /// <summary>
    /// Используется для перевода кодов маркировки (или групп) в статус &quot;Выбыл&quot;
    /// (as DropoutReportDtoMilk, with this group's reasons)
    /// </summary>
    public class DropoutReportDtoLight : Alnotor.Marcyronia.SUZ.SUZV3.Model.IDropoutReport
    {
        public DropoutReportDtoLight()
        {
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        /// <summary>
        /// Причина отчёта о выбытии
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dropoutReason", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DropoutReportDtoLightDropoutReason DropoutReason { get; set; }

        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }
    }

    /// <summary>
    /// Используется для перевода кодов маркировки (или групп) в статус &quot;Выбыл&quot;
    /// (as DropoutReportDtoMilk, with this group's reasons)
    /// </summary>
    public class DropoutReportDtoPerfum : Alnotor.Marcyronia.SUZ.SUZV3.Model.IDropoutReport
    {
        public DropoutReportDtoPerfum()
        {
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        /// <summary>
        /// Причина отчёта о выбытии
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dropoutReason", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DropoutReportDtoPerfumDropoutReason DropoutReason { get; set; }

        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }
    }

    /// <summary>
    /// Используется для перевода кодов маркировки (или групп) в статус &quot;Выбыл&quot;
    /// (as DropoutReportDtoMilk, with this group's reasons)
    /// </summary>
    public class DropoutReportDtoPharma : Alnotor.Marcyronia.SUZ.SUZV3.Model.IDropoutReport
    {
        public DropoutReportDtoPharma()
        {
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        /// <summary>
        /// Причина отчёта о выбытии
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dropoutReason", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DropoutReportDtoPharmaDropoutReason DropoutReason { get; set; }

        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }
    }

    /// <summary>
    /// Используется для перевода кодов маркировки (или групп) в статус &quot;Выбыл&quot;
    /// (as DropoutReportDtoMilk, with this group's reasons)
    /// </summary>
    public class DropoutReportDtoPhoto : Alnotor.Marcyronia.SUZ.SUZV3.Model.IDropoutReport
    {
        public DropoutReportDtoPhoto()
        {
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        /// <summary>
        /// Причина отчёта о выбытии
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dropoutReason", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DropoutReportDtoPhotoDropoutReason DropoutReason { get; set; }

        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }
    }

    /// <summary>
    /// Используется для перевода кодов маркировки (или групп) в статус &quot;Выбыл&quot;
    /// (as DropoutReportDtoMilk, with this group's reasons)
    /// </summary>
    public class DropoutReportDtoTires : Alnotor.Marcyronia.SUZ.SUZV3.Model.IDropoutReport
    {
        public DropoutReportDtoTires()
        {
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        /// <summary>
        /// Причина отчёта о выбытии
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dropoutReason", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DropoutReportDtoTiresDropoutReason DropoutReason { get; set; }

        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }
    }

}
