/*
 * Wraps the array of label templates returned under the label_templates key.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel.LabelTemplates
{
    using Newtonsoft.Json;

    public class LabelTemplateListResponse
    {
        [JsonProperty(PropertyName = "label_templates")]
        public LabelTemplate[] LabelTemplates { get; set; }
    }
}
