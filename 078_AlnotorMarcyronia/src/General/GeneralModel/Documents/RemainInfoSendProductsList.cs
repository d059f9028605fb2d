/*
 * One product entry for the remains report sent by DocumentRemainsInfo. The required-field and
 * length notes are not enforced anywhere in this class, so callers must check them before sending.
 */
namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
    public class RemainInfoSendProductsList
    {
        //Обязательно, длина 14 знаков
        [Newtonsoft.Json.JsonProperty(PropertyName = "gtin")]
        public string Gtin { get; set; }

        //Обязательно 
        [Newtonsoft.Json.JsonProperty(PropertyName = "product_gender")]
        public RamainGender ProductGender { get; set; }

        //Обязательно, длина до 4 знаков цифр
        [Newtonsoft.Json.JsonProperty(PropertyName = "tnved_code_2")]
        public string TnvedCode { get; set; }

        /// <summary>
        /// ReleaseMethod and ProductGender are non-nullable, so unset values go out as the enums'
        /// default members.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "release_method")]
        public ReleaseMethod ReleaseMethod { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "brand")]
        public string Brand { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "model")]
        public string Model { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "consumer_age")]
        public ReleaseMethod? ConsumerAge { get; set; }
    }
}
