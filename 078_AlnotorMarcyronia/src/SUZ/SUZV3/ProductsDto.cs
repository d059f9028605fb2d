/*
 * Pairs an identifier with a collection of ProductInfo entries. Either may be null, and a null one
 * is omitted from the written JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class ProductsDto
    {
        [JsonProperty("omsId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OmsId { get; set; }

        [JsonProperty("products", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<ProductInfo> Products { get; set; }
    }
}
