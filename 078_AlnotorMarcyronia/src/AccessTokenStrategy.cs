/*
 * Obtains and caches a bearer token in two steps. GetToken fetches random data from the auth/key
 * endpoint, signs it through IISMPSecurity with the configured certificate thumbprint, and posts
 * the signature to the permissive-access endpoint. The reply becomes an AccessToken, and its
 * IsEnable decides whether the cached token is reused or the exchange runs again. AvoidToken
 * clears the cache so that the next GetToken starts over. Configuration and missing-state errors
 * raise TokenException code 1001, and a failed exchange raises code 1002.
 */
using Alnotor.Marcyronia.ISMP.ISMPModel.Auth;
using Alnotor.Marcyronia.ISMP.Security;
using System;

namespace Alnotor.Marcyronia
{
    /// <summary>
    /// Holds the JSON reply from the token endpoint. The expiry clock starts when the object is
    /// constructed, and for a deserialized reply that is the moment Json.NET builds it.
    /// </summary>
    public class AccessToken
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "id_token")]
        public string? Id { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "access_token")]
        public string? Token { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "expires_in")]
        public int Expires { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "token_type")]
        public string? Type { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "error_message", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ErrorMessage { get; set; }

        private DateTime _endTime { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public DateTime EndTime => _endTime.AddSeconds(Expires);

        /// <summary>
        /// IsEnable treats the token as expired 120 seconds early. Example: an object built at time
        /// T with expires_in 3600 has an EndTime of T+3600, so IsEnable turns false once the clock
        /// passes T+3480.
        /// </summary>
        private int _expiredAdvanceSeconds = 120;
        [Newtonsoft.Json.JsonIgnore]
        public bool IsEnable
        {
            get
            {
                if (DateTime.Now.AddSeconds(_expiredAdvanceSeconds) > this.EndTime)
                {
                    return false;
                }
                return true;
            }
        }

        public AccessToken()
        {
            _endTime = DateTime.Now;
        }
    }
    public class AccessTokenStrategy : ITokenStrategy
    {
        private string _url;
        private string _certificateThumb;
        private IISMPSecurity _signService;
        private AccessToken? _currentToken;

        /// <summary>
        /// Rejects an empty url or thumbprint and a null signing service, then strips trailing
        /// slashes so the endpoint paths appended in GetToken don't produce a double slash.
        /// </summary>
        public AccessTokenStrategy(string url, string certificateThumb, IISMPSecurity signService)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new TokenException("1001", "Отсутствует url сервиса авторизации", "url");
            }
            if (string.IsNullOrEmpty(certificateThumb))
            {
                throw new TokenException("1001", "Отсутствует отпечаток сертификата", "certificateThumb");
            }
            if (signService == null)
            {
                throw new TokenException("1001", "Отсутствует сервис подписания", "signService");
            }
            if (url.EndsWith("/"))
            {
                url = url.TrimEnd('/');
            }
            _url = url;
            _certificateThumb = certificateThumb;
            _signService = signService;
        }

        public string GetToken()
        {
            // A refresh runs only when nothing is cached or the cached token is inside its
            // 120-second margin. A failed refresh leaves the previous value in _currentToken, so
            // the next call tries again.
            if (_currentToken == null || !_currentToken.IsEnable)
            {
                try
                {
                    RandomDataResponse randomData = RESTInvokeHelper.Instance.Invoke<RandomDataResponse>(new Uri(_url + "/api/v3/true-api/auth/key"));
                    if (randomData == null)
                        throw new TokenException("1002", "Не получен ответ на запрос комбинация случайных чисел с сервиса авторизации", "randomData");
                    if (string.IsNullOrEmpty(randomData.Data))
                        throw new TokenException("1002", "Не получена комбинация случайных чисел с сервиса авторизации", "Data");

                    TokenRequest tokenRequest = new TokenRequest();
                    tokenRequest.Data = _signService.SignAuthData(randomData.Data, _certificateThumb);
                    var token2 = RESTInvokeHelper.Instance.Invoke<AccessToken>(new Uri(_url + "/api/v3/true-api/auth/permissive-access"), null, "POST", tokenRequest);
                    if (token2 == null)
                        throw new TokenException("1002", "Не получен ответ на запрос токена с сервиса авторизации", "token");
                    if (string.IsNullOrEmpty(token2.Token))
                        throw new TokenException("1002", "Не получен токен с сервиса авторизации", "Token");
                    // A positive expires_in of 120 or less still passes this check, but IsEnable
                    // is already false, so that token is returned once and refetched on the next
                    // call.
                    if (token2.Expires <= 0)
                        throw new TokenException("1002", "Не получено время жизни токена с сервиса авторизации", "Expires");

                    _currentToken = token2;
                }
                catch (MarcyroniaException rtex)
                {
                    // Only MarcyroniaException is handled here. TokenException derives directly
                    // from Exception, so the checks above propagate unchanged. The message is
                    // parsed as token reply JSON; an error_message found there becomes the
                    // reported reason, and any other case gets the generic failure.
                    if (rtex != null && !string.IsNullOrEmpty(rtex.Message))
                    {
                        AccessToken? token = null;
                        try
                        {
                            token = Newtonsoft.Json.JsonConvert.DeserializeObject<AccessToken>(rtex.Message);
                        }
                        catch (Exception) { }

                        if (token != null && !string.IsNullOrEmpty(token.ErrorMessage))
                        {
                            throw new TokenException("1002", $"Авторизация не пройдена. {token.ErrorMessage}");
                        }
                    }
                    throw new TokenException("1002", "Запрос на получение токена авторизации не выполнен");
                }
            }
            if (_currentToken == null)
                throw new TokenException("1001", $"Токен авторизации не определен", "_currentToken");

            return _currentToken.Token!;
        }

        /// <summary>
        /// Decodes a JWT payload into JWTToken. Base64url characters are mapped to standard base64,
        /// the middle segment is taken and padded by Utils.PadBase64Token, and the result is
        /// decoded as UTF-8 JSON. A null or empty token returns null.
        /// </summary>
        private JWTToken? GetJwtToken(string _token)
        {
            if (string.IsNullOrEmpty(_token))
            {
                return null;
            }
            // Fixes "Invalid length for base-64 character array or string" error that comes from .NET when decoding tokens that have escaped characters.
            _token = _token.Replace("-", "+").Replace("_", "/");

            string str = this.GetJwtTokenBodyPart(_token);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<JWTToken>(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(Utils.PadBase64Token(str))));
        }
        /// <summary>
        /// Splits on dots and returns the second segment when there is one, otherwise the whole
        /// string: "h.p.s" gives "p" and "abc" gives "abc".
        /// </summary>
        private string GetJwtTokenBodyPart(string jwtToken)
        {
            if (string.IsNullOrEmpty(jwtToken))
            {
                throw new ArgumentException("jwtToken");
            }
            else
            {
                string[] source = jwtToken.Split('.');

                if (source.Length >= 2)
                    return source[1];

                return source[0];
            }
        }
        /// <summary>
        /// Clears the cache without contacting the server, so the next GetToken runs the full
        /// exchange.
        /// </summary>
        public void AvoidToken()
        {
            _currentToken = null;
        }
    }
}
