/*
 * Obtains and caches a token with an OAuth-style password grant. GetAccessToken posts form-encoded
 * credentials to /connect/token under the configured url using HttpClient and deserializes the
 * JSON reply into AlnotorV4Token. GetToken runs that call synchronously whenever nothing is cached
 * or the cached token's IsEnable is false, validates the result, and keeps it until expiry or
 * AvoidToken. Failures reach the caller as TokenException, with code 1001 for configuration and
 * 1002 for the exchange.
 */
using Alnotor.Marcyronia.ISMP.ISMPModel.Auth;
using Alnotor.Marcyronia.ISMP.Security;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Alnotor.Marcyronia
{
    public class AlnotorV4Strategy : ITokenStrategy
    {
        private string _url;
        private string _user;
        private string _password;
        private AlnotorV4Token? _currentToken;

        /// <summary>
        /// Requires a non-empty url, user and password, checked in that order, and strips trailing
        /// slashes before /connect/token is appended.
        /// </summary>
        public AlnotorV4Strategy(string url, string user, string password)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new TokenException("1001", "Отсутствует url сервиса авторизации", "url");
            }
            if (string.IsNullOrEmpty(user))
            {
                throw new TokenException("1001", "Отсутствует имя пользователяи", "user");
            }
            if (string.IsNullOrEmpty(password))
            {
                throw new TokenException("1001", "Отсутствует пароль пользователя", "password");
            }
            if (url.EndsWith("/"))
            {
                url = url.TrimEnd('/');
            }
            _url = url;
            _user = user;
            _password = password;
        }

        public string GetToken()
        {
            if (_currentToken == null || !_currentToken.IsEnable)
            {
                try
                {
                    // GetResult() blocks the caller until the HTTP exchange ends, and it does so while
                    // TokenManager holds its lock. A fault surfaces as the TokenException that
                    // GetAccessToken throws rather than an AggregateException.
                    var token2 = GetAccessToken(_url + "/connect/token", _user, _password).GetAwaiter().GetResult();
                    if (token2 == null)
                        throw new TokenException("1002", "Не получен ответ на запрос токена с сервиса авторизации", "token");
                    if (string.IsNullOrEmpty(token2.Token))
                        throw new TokenException("1002", "Не получен токен с сервиса авторизации", "Token");
                    // Expires is nullable, and a missing expires_in compares false against zero,
                    // so it passes this check. EndTime is then DateTime.MinValue, so the token is
                    // returned once and the next GetToken fetches a new one.
                    if (token2.Expires <= 0)
                        throw new TokenException("1002", "Не получено время жизни токена с сервиса авторизации", "Expires");

                    _currentToken = token2;
                }
                catch (MarcyroniaException rtex)
                {
                    if (rtex != null && !string.IsNullOrEmpty(rtex.Message))
                    {
                        AlnotorV4Token? token = null;
                        try
                        {
                            token = Newtonsoft.Json.JsonConvert.DeserializeObject<AlnotorV4Token>(rtex.Message);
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
                throw new TokenException("1001", "Токен авторизации не определен", "_currentToken");

            return _currentToken.Token!;
        }
        /// <summary>
        /// Creates a new HttpClient on each call and sends grant_type, username, password,
        /// client_id and client_secret as form content.
        /// </summary>
        private async Task<AlnotorV4Token?> GetAccessToken(string url, string username, string password)
        {
            try
            {
                var client = new HttpClient();
                var request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Content = new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        { "grant_type", "password" },
                        { "username", username },
                        { "password", password },
                        { "client_id", "<client-id>" },
                        { "client_secret", "<client-secret>" }
                    });
                var tokenResponse = await client.SendAsync(request);
                // A non-success status with an empty body throws with the status code, and a body
                // with an error field throws with that text. Any other non-success body falls
                // through and is deserialized like a success reply, which leaves GetToken to
                // reject the missing token.
                if (!tokenResponse.IsSuccessStatusCode)
                {
                    var responseContent = await tokenResponse.Content.ReadAsStringAsync();
                    if(string.IsNullOrEmpty(responseContent))
                        throw new TokenException("1002", $"Авторизация не пройдена. Статус код: {tokenResponse.StatusCode}");

                    AlnotorV4Token? token = null;
                    try
                    {
                        token = Newtonsoft.Json.JsonConvert.DeserializeObject<AlnotorV4Token>(responseContent);
                    }
                    catch (Exception) { }

                    if (token != null && !string.IsNullOrEmpty(token.ErrorMessage))
                    {
                        throw new TokenException("1002", $"Авторизация не пройдена. {token.ErrorMessage}");
                    }
                }


                // A body of JSON null yields a null token, which GetToken reports as no response.
                var token2 = Newtonsoft.Json.JsonConvert.DeserializeObject<AlnotorV4Token>(await tokenResponse.Content.ReadAsStringAsync());
                return token2;
            }
            catch (Exception exa)
            {
                // Every exception, including the TokenExceptions thrown above, is rewrapped with
                // code 1002 and the caught Message. Since TokenException.Message already carries
                // its prefix, an error reply ends up as "TKN1002::TKN1002::Авторизация не
                // пройдена. ...".
                throw new TokenException("1002", exa.Message);
            }
        }
        /// <summary>
        /// Clears the cached token, so the next GetToken requests a new one.
        /// </summary>
        public void AvoidToken()
        {
            _currentToken = null;
        }
    }
    public class AlnotorV4TokenRequest
    {
    }

    /// <summary>
    /// OAuth-style token reply. The JSON error field lands in ErrorMessage, and null values are
    /// ignored for every mapped field.
    /// </summary>
    public class AlnotorV4Token
    {
        [Newtonsoft.Json.JsonProperty(PropertyName ="access_token", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Token { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "expires_in", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Expires { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "token_type", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Type { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "refresh_token", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? RefreshToken { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "scope", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Scope { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "error", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ErrorMessage { get; set; }

        private DateTime _endTime { get; set; }
        /// <summary>
        /// Without expires_in, EndTime is DateTime.MinValue and IsEnable is false. Example: an
        /// object built at T with expires_in 300 has an EndTime of T+300, and IsEnable holds until
        /// T+180, the 120-second margin before expiry.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DateTime EndTime => Expires.HasValue ? _endTime.AddSeconds(Expires.Value) : DateTime.MinValue;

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

        /// <summary>
        /// Json.NET also runs this constructor when deserializing, so the lifetime counts from when
        /// the reply is parsed.
        /// </summary>
        public AlnotorV4Token()
        {
            _endTime = DateTime.Now;
        }
    }
}
