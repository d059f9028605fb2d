/*
 * Adds device-id and authorization headers to outgoing web requests and updates stored tokens from
 * the responses. Request chooses a scheme from what TokenSource holds: Bearer when an access token
 * exists, RefreshToken when only a refresh token exists, otherwise Basic with the credentials from
 * SetCredentials. Response sends 200 results to ResponseOk, which stores the tokens from the
 * response headers, and sends 401 or 403 results to ResponseUnauthorized, which records the
 * server's MS-prefixed headers and clears tokens. TokenSource and DeviceIdSource are optional;
 * when either is null, its value is treated as absent.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace Alnotor.Security
{
    public class ClientAuthenticate
    {
        private const string HEADER_NAME_DEVICE_ID = "DeviceId";
        private const string HEADER_NAME_AUTHORIZATION = "Authorization";

        /// <summary>
        /// Response header names read by ResponseOk to get the new access and refresh tokens.
        /// </summary>
        private const string HEADER_NAME_TOKEN = "TokenMS";
        private const string HEADER_NAME_REFRESH_TOKEN = "RefreshTokenMS";

        /// <summary>
        /// Password from SetCredentials()
        /// </summary>
        protected string _password;

        public ClientAuthenticate()
        {
            // Created here so that ResponseOk and ResponseUnauthorized can clear it without a null
            // check.
            UnauthorizedResponseMSValues = new Dictionary<string, string>();
        }

        public ITokenSource TokenSource { get; set; }
        public IDeviceIdSource DeviceIdSource { get; set; }

        private string Login { get; set; }

        public void SetCredentials(string login, string password)
        {
            // Tokens are cleared under the previous Login before it is replaced, so stored tokens
            // can't carry over to the new user.
            ResetToken();
            if (TokenSource != null)
                TokenSource.SetToken(Login, null, null);
            Login = login;
            _password = password;
        }

        public void Request(WebRequest webRequest)
        {
            //deviceId
            string deviceId = GetDeviceIdNullCheck();
            // An empty device id is sent as-is, because SetHeader does not Base64-encode empty
            // values.
            deviceId = deviceId == null ? string.Empty : deviceId;
            SetHeader(webRequest, HEADER_NAME_DEVICE_ID, deviceId, true);

            // head - что передавать в заголовке
            string authScheme = null;

            // body - что передавать в теле запроса
            string authBody = null;

            if (IsTokenAbsent())
            {
                // Авторизуемся по login-password
                // Отправляемый заголовок: login:password в BASE64.

                if (IsRefreshTokenAbsent())
                {
                    authScheme = "Basic";
                    authBody = string.Format("{0}:{1}", Login, _password);
                }
                else
                {//HasRefreshToken
                    authScheme = "RefreshToken";
                    authBody = TokenSource == null ? null : TokenSource.GetRefreshToken();
                }
            }
            else
            {
                //HasToken
                authScheme = "Bearer";
                authBody = TokenSource == null ? null : TokenSource.GetToken();
            }

            // The whole "scheme body" string is Base64-encoded, including the scheme word. For
            // example, Login "a" and password "b" send the Base64 of "Basic a:b". A missing body
            // still sends the scheme followed by a space.
            SetHeader(webRequest, HEADER_NAME_AUTHORIZATION, string.Format("{0} {1}", authScheme, authBody), true);
        }

        private string GetDeviceIdNullCheck()
        {
            return DeviceIdSource != null
                ? DeviceIdSource.GetDeviceId()
                : null;
        }

        public void Response(HttpWebResponse httpResponse)
        {
            if (httpResponse == null)
                return;

            // Status codes other than 200, 401 and 403 leave all state unchanged.
            switch (httpResponse.StatusCode)
            {
                case HttpStatusCode.OK:
                    ResponseOk(httpResponse);
                    break;
                case HttpStatusCode.Unauthorized:
                case HttpStatusCode.Forbidden:
                    ResponseUnauthorized(httpResponse);
                    break;
            }
        }

        public virtual bool IsTokenAbsent()
        {
            return string.IsNullOrEmpty(TokenSource == null ? null : TokenSource.GetToken());
        }

        public virtual bool IsRefreshTokenAbsent()
        {
            return string.IsNullOrEmpty(TokenSource == null ? null : TokenSource.GetRefreshToken());
        }

        protected virtual void ResponseOk(HttpWebResponse httpResponse)
        {
            // A success clears the failure state recorded by ResponseUnauthorized.
            UnauthorizedLastTime = false;
            UnauthorizedResponseMSValues.Clear();

            //Парсим токен ONLY при отсутствии его.
            if (IsTokenAbsent())
            {
                var headerCollection = httpResponse.Headers;

                var token = headerCollection[HEADER_NAME_TOKEN];
                var refreshToken = headerCollection[HEADER_NAME_REFRESH_TOKEN];
                // A header that is missing from the response reaches SetToken as null.
                if (TokenSource != null) TokenSource.SetToken(Login, token, refreshToken);
            }
        }

        protected virtual void ResponseUnauthorized(HttpWebResponse httpResponse)
        {
            UnauthorizedResponseMSValues.Clear();
            // Only headers whose names start with "MS" are kept, so callers can inspect why the
            // request was rejected.
            foreach (var key in httpResponse.Headers.AllKeys)
                if (key.StartsWith("MS"))
                    UnauthorizedResponseMSValues.Add(key, httpResponse.Headers[key]);

            UnauthorizedLastTime = true;
            // Clearing the token makes the next Request fall back to RefreshToken or Basic.
            ResetToken();
        }

        protected virtual void ResponseForbiden()
        {
            // Sets only the flag. Unlike ResponseUnauthorized, it neither records headers nor
            // clears tokens.
            UnauthorizedLastTime = true;
        }

        public bool UnauthorizedLastTime { get; protected set; }
        public Dictionary<string, string> UnauthorizedResponseMSValues { get; protected set; }

        private void SetHeader(WebRequest webRequest, string headerKey, string headerValue, bool toBase64)
        {
            try
            {
                if (toBase64 && (!string.IsNullOrEmpty(headerValue)))
                    headerValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(headerValue));

                var arrHeaderKeys = new List<string>(webRequest.Headers.AllKeys);
                // An existing header is overwritten rather than added again, so repeated Request
                // calls on the same request keep one value.
                if (arrHeaderKeys.Contains(headerKey))
                    webRequest.Headers[headerKey] = headerValue;
                else
                    webRequest.Headers.Add(headerKey, headerValue);
            }
            catch (Exception e)
            {
                // A failure is logged as a warning instead of thrown, with the Authorization value
                // masked.
                Log.Write(string.Format(LR.Get("Failed to set web request header '{0}'='{1}'"), headerKey,
                        headerKey == HEADER_NAME_AUTHORIZATION ? "***" : headerValue),
                    e,
                    Log.LogType.Warning);
            }
        }

        private void ResetToken()
        {
            if (TokenSource != null)
            {
                //Проверка на сброс пароля = чтобы не перезаписать RefreshToken при ошибочной авторизации
                if (!string.IsNullOrEmpty(TokenSource.GetToken()))
                    TokenSource.SetToken(Login, null);
                else
                    TokenSource.SetToken(Login, null, null);
            }
        }
    }

    /// <summary>
    /// Pairs a login routine that returns a string with the ClientAuthenticate instance it uses.
    /// </summary>
    public interface IUserAuthenticateClient
    {
        string Authenticate(string login, string password);

        ClientAuthenticate ClientAuth { get; set; }
    }
}
