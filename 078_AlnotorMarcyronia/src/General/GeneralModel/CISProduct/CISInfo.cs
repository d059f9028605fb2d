/*
 * Holds one marking-code record exchanged as JSON. Most properties map to camelCase keys through
 * JsonProperty, and EmissionDate is parsed and written by a custom date converter. The three
 * JsonIgnore properties are never read from or written to JSON, so code must fill them after
 * deserializing.
 */
using System;
using Newtonsoft.Json;
using Alnotor.Marcyronia.Json;

namespace Alnotor.Marcyronia.General.GeneralModel.CISProduct
{
    public class CISInfo
    {
        [JsonProperty(PropertyName = "cis")]
        public string CIS { get; set; }

        /// <summary>
        /// With no JsonProperty attribute, Newtonsoft uses the property name itself as the key and
        /// matches it case-insensitively when reading.
        /// </summary>
        public string CIS_FORM_CIS { get; set; }

        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }

        [JsonProperty(PropertyName = "tnVedEaes")]
        public string TNVedEaes { get; set; }

        [JsonProperty(PropertyName = "tnVedEaesGroup")]
        public string TNVedEaesGroup { get; set; }

        [JsonProperty(PropertyName = "productName")]
        public string ProductName { get; set; }

        [JsonProperty(PropertyName = "emissionDate")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? EmissionDate { get; set; }

        [JsonProperty(PropertyName = "ownerInn")]
        public string OwnerInn { get; set; }

        [JsonProperty(PropertyName = "ownerName")]
        public string OwnerName { get; set; }

        /// <summary>
        /// A nullable enum, so an absent or null "type" key leaves this null instead of the enum's
        /// zero value.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public CISType? CISType { get; set; }

        [JsonProperty(PropertyName = "markingType")]
        public MarkingType? MarkingType { get; set; }

        /// <summary>
        /// Not nullable, so a record without "countChildren" reads as 0, the same as one that has
        /// zero children.
        /// </summary>
        [JsonProperty(PropertyName = "countChildren")]
        public int CountChildren { get; set; }

        [JsonProperty(PropertyName = "packType")]
        public string PackType { get; set; }

        [JsonProperty(PropertyName = "parent")]
        public string Parent { get; set; }

        [JsonProperty(PropertyName = "prevCis")]
        public string PrevCis { get; set; }

        [JsonProperty(PropertyName = "status")]
        public CISStatus? Status { get; set; }

        [JsonProperty(PropertyName = "emissionType")]
        public EmissionType? EmissionType { get; set; }

        [JsonIgnore]
        public string OrderId { get; set; }

        [JsonIgnore]
        public string OrderLineId { get; set; }

        [JsonIgnore]
        public string FullCIS { get; set; }
    }
}
