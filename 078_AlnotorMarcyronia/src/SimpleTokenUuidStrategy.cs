/*
 * Obtains and caches a token from the simpleSignIn endpoint without a challenge step. The INN
 * itself is signed with the configured certificate and posted with unitedToken set to true.
 * GetToken returns the reply's UuidToken and reuses the reply object until its fixed lifetime
 * nears its end or AvoidToken clears it. The reply carries no lifetime, so expiry is computed
 * locally from the moment the reply is built.
 */
using Alnotor.Marcyronia.ISMP.ISMPModel.Auth;
using Alnotor.Marcyronia.ISMP.Security;
using System;

namespace Alnotor.Marcyronia
{
    /// <summary>
    /// Request body for simpleSignIn. The uuid, inn and unitedToken fields are left out of the JSON
    /// when null, while data is always written. GetToken sets only Data and UnitedToken, so uuid
    /// and inn are omitted.
    /// </summary>
    public class SimpleTokenUuidRequest
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "uuid", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? UUID { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "data")]
        public string Data { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "inn", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? INN { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "unitedToken", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UnitedToken { get; set; }
    }
    /// <summary>
    /// Reply of simpleSignIn; GetToken checks only ErrorMessage and UuidToken.
    /// </summary>
    public class SimpleTokenUuidResponce
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "token")]
        public string? Token { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "uuidToken")]
        public string? UuidToken { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "code")]
        public string? Code { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "error_message")]
        public string? ErrorMessage { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "description")]
        public string? Description { get; set; }

        int _expiredAdvanceSeconds = 120;
        /// <summary>
        /// Field initializers also run during deserialization, so the token counts as valid for 600
        /// minutes from when the reply is parsed. With the 120-second margin, IsEnable turns false
        /// after 598 minutes.
        /// </summary>
        DateTime _expiredDate = DateTime.Now.AddMinutes(600);
        [Newtonsoft.Json.JsonIgnore]
        public bool IsEnable
        {
            get
            {
                if (DateTime.Now.AddSeconds(_expiredAdvanceSeconds) > this._expiredDate)
                {
                    return false;
                }
                return true;
            }
        }
    }
    public class SimpleTokenUuidStrategy : ITokenStrategy
    {
        private string _url;
        private string _certificateThumb;
        private string _inn;
        private IISMPSecurity _signService;
        private SimpleTokenUuidResponce? _currentToken;

        /// <summary>
        /// Validates url, thumbprint, INN and signing service in that order, then strips trailing
        /// slashes from the url.
        /// </summary>
        public SimpleTokenUuidStrategy(string url, string certificateThumb, string inn, IISMPSecurity signService)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new TokenException("1001", "Отсутствует url сервиса авторизации", "url");
            }
            if (string.IsNullOrEmpty(certificateThumb))
            {
                throw new TokenException("1001", "Отсутствует отпечаток сертификата", "certificateThumb");
            }
            if (string.IsNullOrEmpty(inn))
            {
                throw new TokenException("1001", "Отсутствует ИНН", "inn");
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
            _inn = inn;
            _signService = signService;
        }

        public string GetToken()
        {
            if (_currentToken == null || !_currentToken.IsEnable)
            {
                try
                {
                    var tokenRequest = new SimpleTokenUuidRequest();
                    tokenRequest.UnitedToken = true;
                    // Signs the INN string instead of server-issued random data, so no auth/key
                    // request comes before this call.
                    tokenRequest.Data = _signService.SignAuthData(_inn, _certificateThumb);
                    var token2 = RESTInvokeHelper.Instance.Invoke<SimpleTokenUuidResponce>(new Uri(_url + "/api/v3/true-api/auth/simpleSignIn"), null, "POST", tokenRequest);
                    if (token2 == null)
                        throw new TokenException("1002", "Не получен ответ на запрос токена с сервиса авторизации", "token");
                    if (!string.IsNullOrEmpty(token2.ErrorMessage))
                        throw new TokenException("1002", $"Авторизация не пройдена. {token2.ErrorMessage}");
                    // Only UuidToken is required; Token, Code and Description are kept with the
                    // reply but not checked.
                    if (string.IsNullOrEmpty(token2.UuidToken))
                        throw new TokenException("1002", "Не получен токен с сервиса авторизации", "UuidToken");

                    _currentToken = token2;
                }
                catch (MarcyroniaException rtex)
                {
                    // Parses the exception message as TokenResponse, not SimpleTokenUuidResponce.
                    // An error_message found there is reported; otherwise the generic failure is
                    // thrown. TokenException from the checks above is not a MarcyroniaException
                    // and passes through.
                    if (rtex != null && !string.IsNullOrEmpty(rtex.Message))
                    {
                        TokenResponse? token = null;
                        try
                        {
                            token = Newtonsoft.Json.JsonConvert.DeserializeObject<TokenResponse>(rtex.Message);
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

            return _currentToken.UuidToken!;
        }
        /// <summary>
        /// Clears the cached reply, so the next GetToken signs and posts again.
        /// </summary>
        public void AvoidToken()
        {
            _currentToken = null;
        }
    }
}
