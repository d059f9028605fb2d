/*
 * Wraps the JSON array of emission registrars returned under the emission_registrars key.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel.EmissionRegistrar
{
    using Newtonsoft.Json;

    public class EmissionRegistrarListResponse
    {
        [JsonProperty(PropertyName = "emission_registrars")]
        public EmissionRegistrar[] EmissionRegistrars { get; set; }
    }
}
