/*
 * Source document date and number that DropoutRequest sends as dropoutReportDetails. Both are
 * plain, unchecked strings.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModelV2
{
    public class DropoutReportDetails
    {
        [JsonProperty(PropertyName = "sourceDocDate")]       
        public string SourceDocDate { get; set; }

        [JsonProperty(PropertyName = "sourceDocNum")]        
        public string SourceDocNum { get; set; }
    }
}
