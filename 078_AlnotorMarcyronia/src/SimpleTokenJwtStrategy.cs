/*
 * Obtains and caches a token through the simpleSignIn endpoint. GetToken requests random data and
 * its UUID from auth/key, signs the data with the configured certificate via IISMPSecurity, and
 * posts the UUID, INN and signature together. The TokenResponse is kept until its IsEnable reports
 * false or AvoidToken clears it, and GetToken returns its EncodedTokenBase64 value. Configuration
 * errors raise TokenException code 1001, and exchange failures raise code 1002.
 */
using Alnotor.Marcyronia.ISMP.ISMPModel.Auth;
using Alnotor.Marcyronia.ISMP.Security;
using System;

namespace Alnotor.Marcyronia
{
    public class SimpleTokenJwtStrategy : ITokenStrategy
    {
        private string _url;
        private string _certificateThumb;
        private string _inn;
        private IISMPSecurity _signService;
        private TokenResponse? _currentToken;

        /// <summary>
        /// Requires url, thumbprint, INN and signing service, checked in that order so the first
        /// missing one is named in the exception. Trailing slashes are stripped before the endpoint
        /// paths are appended.
        /// </summary>
        public SimpleTokenJwtStrategy(string url, string certificateThumb, string inn, IISMPSecurity signService)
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
                    RandomDataResponse randomData = RESTInvokeHelper.Instance.Invoke<RandomDataResponse>(new Uri(_url + "/api/v3/true-api/auth/key"));
                    if (randomData == null)
                        throw new TokenException("1002", "Не получен ответ на запрос комбинация случайных чисел с сервиса авторизации", "randomData");
                    if (string.IsNullOrEmpty(randomData.Data))
                        throw new TokenException("1002", "Не получена комбинация случайных чисел с сервиса авторизации", "Data");

                    TokenRequest tokenRequest = new TokenRequest();
                    // The UUID that came with the random data is sent back together with the
                    // signature of that data and the configured INN.
                    tokenRequest.UUID = randomData.UUID;
                    tokenRequest.INN = _inn;
                    tokenRequest.Data = _signService.SignAuthData(randomData.Data, _certificateThumb);
                    var token2 = RESTInvokeHelper.Instance.Invoke<TokenResponse>(new Uri(_url + "/api/v3/true-api/auth/simpleSignIn"), null, "POST", tokenRequest);
                    if (token2 == null)
                        throw new TokenException("1002", "Не получен ответ на запрос токена с сервиса авторизации", "token");
                    // An error_message in a reply that deserialized is checked before the token,
                    // so the server's reason is reported instead of the generic missing-token
                    // text.
                    if (!string.IsNullOrEmpty(token2.ErrorMessage))
                        throw new TokenException("1002", $"Авторизация не пройдена. {token2.ErrorMessage}");
                    if (string.IsNullOrEmpty(token2.EncodedTokenBase64))
                        throw new TokenException("1002", "Не получен токен с сервиса авторизации", "EncodedTokenBase64");

                    _currentToken = token2;
                }
                catch (MarcyroniaException rtex)
                {
                    // TokenException derives directly from Exception, so the checks above pass
                    // through this catch. For a MarcyroniaException, the message is parsed as a
                    // TokenResponse, and its error_message, if present, is reported.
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

            return _currentToken.EncodedTokenBase64!;
        }
        /// <summary>
        /// Drops the cached token without a server call, so the next GetToken repeats both
        /// requests.
        /// </summary>
        public void AvoidToken()
        {
            _currentToken = null;
        }
    }
}
