/*
 * Holds the claims read from a JWT body, each bound to its snake_case JSON key, and turns the exp
 * claim into a DateTime.
 */
using System;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.Auth
{
    public class JWTToken
    {
        [JsonProperty(PropertyName = "user_status")]
        public string UserStatus { get; set; }
        [JsonProperty(PropertyName = "full_name")]
        public string FullName { get; set; }
        [JsonProperty(PropertyName = "scope")]
        public string[] Scope { get; set; }
        [JsonProperty(PropertyName = "inn")]
        public string INN { get; set; }
        [JsonProperty(PropertyName = "id")]
        public long Id { get; set; }
        [JsonProperty(PropertyName = "pid")]
        public long Pid { get; set; }
        [JsonProperty(PropertyName = "position")]
        public long Position { get; set; }
        /// <summary>
        /// Standard JWT exp claim, counted in seconds since the Unix epoch.
        /// </summary>
        [JsonProperty(PropertyName = "exp")]
        public long Expired { get; set; }
        [JsonProperty(PropertyName = "organization_status")]
        public string OrganizationStatus { get; set; }
        [JsonProperty(PropertyName = "authorities")]
        public string[] Authorities { get; set; }
        [JsonProperty(PropertyName = "jti")]
        public string JTI { get; set; }
        [JsonProperty(PropertyName = "client_id")]
        public string ClientId { get; set; }

        public DateTime GetExpiredDate()
        {
            // exp is scaled by 1000 before the call, so an exp of 1700000000 is passed as
            // 1700000000000.
            return Utils.FromUnixTime(Expired * 1000);
        }
    }
}
