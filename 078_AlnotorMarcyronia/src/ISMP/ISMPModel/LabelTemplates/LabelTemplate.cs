/*
 * Describes one label template with its id, name, status, type, and create and update dates;
 * LabelTemplateListResponse returns these in an array.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel.LabelTemplates
{
    using Json;
    using Newtonsoft.Json;
    using System;

    public class LabelTemplate
    {
        [JsonProperty(PropertyName = "label_template_id")]
        public string LabelTemplateId { get; set; }
        [JsonProperty(PropertyName = "label_template_name")]
        public string LabelTemplateName { get; set; }
        [JsonProperty(PropertyName = "label_template_status")]
        public string LabelTemplateStatus { get; set; }
        /// <summary>
        /// The creation date stays a raw long with no converter, while the update date below is
        /// nullable and uses the custom converter, so the two dates need different handling.
        /// </summary>
        [JsonProperty(PropertyName = "label_template_create_date")]
        public long LabelTemplateCreateDate { get; set; }
        [JsonProperty(PropertyName = "label_template_update_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? LabelTemplateUpdateDate { get; set; }
        [JsonProperty(PropertyName = "status_change_description")]
        public string StatusChangeDescription { get; set; }
        [JsonProperty(PropertyName = "label_template_type")]
        public string LabelTemplateType { get; set; }
    }
}
