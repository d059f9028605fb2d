/*
 * Describes one product returned for a remains document. ConsumerAge is nullable, so it stays null
 * when consumer_age is absent, while ProductGender and ReleaseMethod fall back to their enum zero
 * values.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
    public class RemainInfoSendProductsReturn
    {
        [JsonProperty(PropertyName = "gtin")]
        public string Gtin { get; set; }

        [JsonProperty(PropertyName = "productGender")]
        public RamainGender ProductGender { get; set; }

        [JsonProperty(PropertyName = "tnVedCode")]
        public string TnvedCode { get; set; }

        [JsonProperty(PropertyName = "releaseMethod")]
        public ReleaseMethod ReleaseMethod { get; set; }

        [JsonProperty(PropertyName = "brand")]
        public string Brand { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "model")]
        public string Model { get; set; }

        [JsonProperty(PropertyName = "consumer_age")]
        public ReleaseMethod? ConsumerAge { get; set; }
    }
}
