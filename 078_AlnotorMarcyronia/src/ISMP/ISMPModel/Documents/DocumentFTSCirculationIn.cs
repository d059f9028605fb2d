/*
 * Describes a declaration-based circulation document: header fields plus a list of product
 * entries, and each entry may carry a list of children. Parents and children share the cis,
 * packType, color and productSize fields; only the parent adds vsd_number and children, so nesting
 * stops after one level.
 */
using Alnotor.Marcyronia.General.GeneralModel;
namespace Alnotor.Marcyronia.ISMP.ISMPModel.Documents
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    public class DocumentFTSCirculationIn
    {
        [JsonProperty("trade_participant_inn")]
        public string TradeParticipantInn { get; set; }
        [JsonProperty("declaration_number")]
        public string DeclarationNumber { get; set; }
        [JsonProperty("declaration_date")]
        public string DeclarationDate { get; set; }
        /// <summary>
        /// A List rather than an array; if the field is missing from the JSON, the property is left
        /// null, not empty.
        /// </summary>
        [JsonProperty("products_list")]
        public List<DocumentFTSCirculationInProductsList> ProductsList { get; set; }
    }

    public class DocumentFTSCirculationInProductsListChild
    {
        [JsonProperty("cis")]
        public string Cis { get; set; }
        [JsonProperty("packType")]
        public CisPackageType PackType { get; set; }
        [JsonProperty("color")]
        public string Color { get; set; }
        [JsonProperty("productSize")]
        public string ProductSize { get; set; }
    }

    public class DocumentFTSCirculationInProductsList
    {
        [JsonProperty("cis")]
        public string Cis { get; set; }
        [JsonProperty("packType")]
        public CisPackageType PackType { get; set; }
        [JsonProperty("color")]
        public string Color { get; set; }
        [JsonProperty("productSize")]
        public string ProductSize { get; set; }
        [JsonProperty(PropertyName = "vsd_number")]
        public string VsdNumber { get; set; }
        /// <summary>
        /// Children use a separate type that has no children of its own, so the tree cannot go
        /// deeper than two levels.
        /// </summary>
        [JsonProperty("children")]
        public List<DocumentFTSCirculationInProductsListChild> Children { get; set; }
    }
}
