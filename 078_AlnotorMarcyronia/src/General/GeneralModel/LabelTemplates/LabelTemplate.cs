using Alnotor.Marcyronia.Json;
using System;

namespace Alnotor.Marcyronia.General.GeneralModel.LabelTemplates
{
    /// <summary>
    /// Label template record; the two dates are carried as Unix time and pass through the custom
    /// converter.
    /// </summary>
    public class LabelTemplate
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "label_template_id")]
        public string LabelTemplateId { get; set; }//ID шаблона этикетки

        [Newtonsoft.Json.JsonProperty(PropertyName = "label_template_name")]
        public string LabelTemplateName { get; set; }//Наименование шаблона этикетки

        [Newtonsoft.Json.JsonProperty(PropertyName = "label_template_status")]
        public string LabelTemplateStatus { get; set; }//Статус шаблона этикетки

        /// <summary>
        /// Nullable so that an absent timestamp stays null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "label_template_create_date")]
        [Newtonsoft.Json.JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? LabelTemplateCreateDate { get; set; }//Дата создания шаблона этикетки | Формат Unix Time

        /// <summary>
        /// Per the field comment this tracks when the status changed, not edits to the content.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "label_template_update_date")]
        [Newtonsoft.Json.JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? LabelTemplateUpdateDate { get; set; }//Дата обновления статуса шаблона этикетки | Формат Unix Time

        [Newtonsoft.Json.JsonProperty(PropertyName = "status_change_description")]
        public string StatusChangeDescription { get; set; }//Описание изменения статуса

        /// <summary>
        /// Kept as a raw string rather than an enum, so any type value the server sends is
        /// accepted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "label_template_type")]
        public string LabelTemplateType { get; set; }//Тип шаблона этикетки
    }

}
