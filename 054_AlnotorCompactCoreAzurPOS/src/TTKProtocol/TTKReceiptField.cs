/*
 * Describes one line of a printed receipt, as returned in AnswerPacket's cashier and customer
 * receipt arrays. It holds the line's content, whether it is text or an image, its alignment, the
 * text around it and its formatting flags.
 */
using Newtonsoft.Json;

namespace Alnotor.Compact.Core.AzurPOS.TTKProtocol
{
    public class TTKReceiptField
    {

        /// <summary>
        /// Type holds one of the VALUE_TYPE_* strings and Align one of the ALIGN_* strings, as they
        /// appear in the JSON.
        /// </summary>
        public const string VALUE_TYPE_TEXT = "text";
        public const string VALUE_TYPE_BASE64PNG = "img";
        public const string ALIGN_LEFT = "left";
        public const string ALIGN_CENTER = "mid";
        public const string ALIGN_RIGHT = "right";

        [JsonProperty("tag")]
        public string Tag { get; set; }
        [JsonProperty("label")]
        public bool Label { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
        [JsonProperty("input")]
        public bool Input { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("align")]
        public string Align { get; set; }
        [JsonProperty("pretext")]
        public string PreText { get; set; }
        [JsonProperty("posttext")]
        public string PostText { get; set; }
        [JsonProperty("bold")]
        public bool Bold { get; set; }
        [JsonProperty("isolated")]
        public bool Isolated { get; set; }
        [JsonProperty("newline")]
        public bool NewLine { get; set; }
    }
}
