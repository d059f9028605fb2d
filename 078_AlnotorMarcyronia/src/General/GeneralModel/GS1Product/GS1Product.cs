/*
 * Product card from a catalogue lookup: identity, GTIN, packaging, owner INN, descriptive
 * attributes, group id and three status flags, with the publication date read through the
 * Unix-time converter.
 */
using Alnotor.Marcyronia.Json;
using System;

namespace Alnotor.Marcyronia.General.GeneralModel.GS1Product
{
    public class GS1Product
    {
        /// <summary>
        /// Non-nullable, so a missing id reads as 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "id")]
        public long Id { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "brand")]
        public string Brand { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "packageType")]
        public string PackageType { get; set; }

        /// <summary>
        /// Non-nullable int, so an absent count reads as 0 and can't be told apart from a real
        /// zero.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "innerUnitCount")]
        public int InnerUnitCount { get; set; }

        /// <summary>
        /// Plain string with no format checks, and the same goes for GTIN.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "inn")]
        public string INN { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "model")]
        public string Model { get; set; }

        /// <summary>
        /// Nullable, so an absent date stays null instead of becoming DateTime.MinValue.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "publicationDate")]
        [Newtonsoft.Json.JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? PublicationDate { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "country")]
        public string Country { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "productTypeDesc")]
        public string ProductTypeDesc { get; set; }

        /// <summary>
        /// Colour and the material fields are free text with no fixed set of values here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "color")]
        public string Color { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "materialDown")]
        public string MaterialDown { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "materialUpper")]
        public string MaterialUpper { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "materialLining")]
        public string MaterialLining { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "productType")]
        public string ProductType { get; set; }

        /// <summary>
        /// Like InnerUnitCount, this defaults to 0 when absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "productGroupId")]
        public int ProductGroupId { get; set; }

        /// <summary>
        /// The three flags are plain bools, so any flag missing from the JSON reads as false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "goodSignedFlag")]
        public bool GoodSignedFlag { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "goodMarkFlag")]
        public bool GoodMarkFlag { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "goodTurnFlag")]
        public bool GoodTurnFlag { get; set; }
    }
}
