/*
 * Describes one product card from a GS1 product listing, with identity, packaging, origin,
 * material and classification fields plus three status flags. Only the publication date goes
 * through a custom converter; every other field maps directly to its JSON name. GS1ProductResponse
 * returns these cards in an array.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel.GS1Product
{
    using Json;
    using Newtonsoft.Json;
    using System;

    public class GS1Product
    {
        [JsonProperty(PropertyName = "id")]
        public long Id { get; set; }
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        [JsonProperty(PropertyName = "brand")]
        public string Brand { get; set; }
        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }
        [JsonProperty(PropertyName = "packageType")]
        public string PackageType { get; set; }
        /// <summary>
        /// A missing innerUnitCount deserializes as 0, which cannot be told apart from an explicit
        /// zero.
        /// </summary>
        [JsonProperty(PropertyName = "innerUnitCount")]
        public int InnerUnitCount { get; set; }
        [JsonProperty(PropertyName = "inn")]
        public string INN { get; set; }
        [JsonProperty(PropertyName = "model")]
        public string Model { get; set; }
        /// <summary>
        /// Nullable, so an absent publication date reads as null instead of a default date.
        /// </summary>
        [JsonProperty(PropertyName = "publicationDate")]
        [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? PublicationDate { get; set; }
        [JsonProperty(PropertyName = "country")]
        public string Country { get; set; }
        [JsonProperty(PropertyName = "productTypeDesc")]
        public string ProductTypeDesc { get; set; }
        [JsonProperty(PropertyName = "color")]
        public string Color { get; set; }
        [JsonProperty(PropertyName = "materialDown")]
        public string MaterialDown { get; set; }
        [JsonProperty(PropertyName = "materialUpper")]
        public string MaterialUpper { get; set; }
        [JsonProperty(PropertyName = "materialLining")]
        public string MaterialLining { get; set; }
        [JsonProperty(PropertyName = "productType")]
        public string ProductType { get; set; }
        /// <summary>
        /// Here the product group is a plain int, while GS1ProductRequest filters by a nullable
        /// ProductGroup enum with its own converter.
        /// </summary>
        [JsonProperty(PropertyName = "productGroupId")]
        public int ProductGroupId { get; set; }
        /// <summary>
        /// The three flags are non-nullable bools, so any flag missing from the JSON reads as
        /// false.
        /// </summary>
        [JsonProperty(PropertyName = "goodSignedFlag")]
        public bool GoodSignedFlag { get; set; }
        [JsonProperty(PropertyName = "goodMarkFlag")]
        public bool GoodMarkFlag { get; set; }
        [JsonProperty(PropertyName = "goodTurnFlag")]
        public bool GoodTurnFlag { get; set; }
        [JsonProperty(PropertyName = "tnVedCode")]
        public string TnVedCode { get; set; }
    }
}
