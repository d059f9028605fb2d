using Newtonsoft.Json;
using System;
using System.Text;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.Auth
{
    /// <summary>
    /// Sign-in answer. Code, ErrorMessage and Description carry a failure; token carries a success.
    /// </summary>
    public class TokenResponse
    {
        private string _token;
        private JWTToken _jwtToken;

        [JsonProperty(PropertyName = "code")]
        public string Code;

        [JsonProperty(PropertyName = "error_message")]
        public string ErrorMessage;

        [JsonProperty(PropertyName = "description")]
        public string Description;

        [JsonProperty(PropertyName = "token")]
        public string EncodedTokenBase64
        {
            get
            {
                return _token;
            }
            set
            {
                // The cached decode is dropped only when the text really changes, so setting the
                // same token again keeps the parsed claims.
                if (_token != value)
                {
                    _token = value;
                    _jwtToken = null;
                }
            }
        }

        /// <summary>
        /// The token may be used while its expiry is more than two minutes away.
        /// </summary>
        [JsonIgnore]
        public bool IsEnable
        {
            get
            {
                var jwt = GetJwtToken();
                return jwt != null && DateTime.Now.AddSeconds(120) < jwt.GetExpiredDate();
            }
        }

        /// <summary>
        /// Decodes the claims once and caches them; returns null when there is no token.
        /// </summary>
        public JWTToken GetJwtToken()
        {
            if (string.IsNullOrEmpty(_token))
                return null;

            // The cache is valid because _token is only replaced through the setter, which clears
            // it.
            if (_jwtToken != null)
                return _jwtToken;

            // Decodes a copy turned from the URL-safe alphabet to standard Base64; the stored token,
            // which is sent back to the service, stays as it was issued.
            var token = _token.Replace('-', '+').Replace('_', '/');
            // JWT token has 3 parts split by . - we need to get 1 part
            var tokenBodyPart = GetJwtTokenBodyPart(token);
            // FromBase64String throws FormatException if the body is still not valid Base64 after
            // padding.
            var decodedBytes = Convert.FromBase64String(Utils.PadBase64Token(tokenBodyPart));
            var jwtBody = Encoding.UTF8.GetString(decodedBytes);
            _jwtToken = JsonConvert.DeserializeObject<JWTToken>(jwtBody);
            return _jwtToken;
        }

        /// <summary>
        /// Returns the text between the first and second dots. A string with no dot is returned
        /// whole, so a bare body also decodes.
        /// </summary>
        private string GetJwtTokenBodyPart(string jwtToken)
        {
            // The caller passes the token only after its own empty check, so this throw is a guard only.
            if (string.IsNullOrEmpty(jwtToken))
                throw new ArgumentException(nameof(jwtToken));

            var splitted = jwtToken.Split('.');
            return splitted.Length >= 2 ? splitted[1] : splitted[0];
        }
    }
}
