/*
 * Adds authentication headers to outgoing web requests and updates the stored tokens from server
 * replies. Request picks the Authorization scheme from what the token source currently holds.
 * Response, called with the server's reply, saves tokens sent back on 200 or discards them on 401.
 * The shared token source therefore drives a fallback chain: the bearer token first, then the
 * refresh token, then login and password. SetCredentials clears both tokens before it stores the
 * new login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;

namespace Alnotor.Compact.Common
{
    public class ClientAuthenticate
    {
        /// <summary>
        /// Header names: the two token headers are read from successful responses, and the other
        /// two are written on every request.
        /// </summary>
        readonly string HEADER_NAME_DEVICE_ID = "DeviceId";
        readonly string HEADER_NAME_AUTHORIZATION = "Authorization";
        readonly string HEADER_NAME_TOKEN = "TokenMS";
        readonly string HEADER_NAME_REFRESH_TOKEN = "RefreshTokenMS";

        protected string _password;

        private ITokenSource tokenSource;
        private IDeviceIdSource deviceIdSource;
        private string login;

        /// <summary>
        /// Set by the last handled response. Only 401 and 200 change it.
        /// </summary>
        private bool unauthorizedLastTime;

        #region Свойствa

        /// <summary> Источник для ModuleToken </summary>
        public ITokenSource TokenSource
        {
            get { return tokenSource; }
            set { tokenSource = value; }
        }
        /// <summary> Источник для DeviceId </summary>
        public IDeviceIdSource DeviceIdSource
        {
            get { return deviceIdSource; }
            set { deviceIdSource = value; }
        }

        /// <summary> Логин </summary>
        private string Login
        {
            get { return login; }
            set { login = value; }
        }

        #endregion

        /// <summary>
        /// Установка логина и пароля
        /// </summary>
        public void SetCredentials(string login, string password)
        {
            // The reset and the extra SetToken both run under the previous login, before it is
            // replaced. Together they leave both tokens empty, so the next Request sends Basic
            // credentials.
            ResetToken();
            if (this.TokenSource != null)
                this.TokenSource.SetToken(Login, null, null);
            this.Login = login;
            _password = password;
        }

        /// <summary>
        /// Установка аутентификации при отправке запроса
        /// </summary>
        public void Request(WebRequest webRequest)
        {
            // A missing source or a null id becomes an empty string, which SetHeader sends without
            // base64 encoding.
            var id = GetDeviceIdNullCheck();
            id = id == null ? string.Empty : id;
            SetHeader(webRequest, HEADER_NAME_DEVICE_ID, id, true);

            string headValue;
            string headVal;
            // Example: with the token empty and refresh token "r1" held, the header text is
            // "RefreshToken r1". With neither token held, it is "Basic login:password".
            if (IsTokenAbsent() == true)
            {
                if (IsRefreshTokenAbsent() == true)
                {
                    headValue = "Basic";
                    headVal = string.Format("{0}:{1}", Login, _password);
                }
                else
                {
                    headValue = "RefreshToken";
                    headVal = this.TokenSource == null ? null : this.TokenSource.GetRefreshToken();
                }
            }
            else
            {
                headValue = "Bearer";
                headVal = this.TokenSource == null ? null : this.TokenSource.GetToken();
            }
            // The whole "scheme value" string, scheme word included, is base64-encoded by
            // SetHeader.
            SetHeader(webRequest, HEADER_NAME_AUTHORIZATION, string.Format("{0} {1}", headValue, headVal), true);
        }

        private string GetDeviceIdNullCheck()
        {
            if (DeviceIdSource == null)
            {
                return null;
            }
            return DeviceIdSource.GetDeviceId();
        }

        /// <summary>
        /// Обработка ответа сервера
        /// </summary>
        public void Response(HttpWebResponse httpResponse)
        {
            // A null response, or any status other than 401 or 200, leaves the tokens and
            // UnauthorizedLastTime unchanged.
            if (httpResponse!=null)
            {
                switch (httpResponse.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        ResponseUnauthorized();
                        break;
                    case HttpStatusCode.OK:
                        ResponseOk(httpResponse);
                        break;
                }
            }
            
        }

        /// <summary>
        /// Отсутствует ли у вас токен авторизации Bearer ModuleToken
        /// </summary>
        public virtual bool IsTokenAbsent()
        {
            return string.IsNullOrEmpty(this.TokenSource == null ? null : this.TokenSource.GetToken());
        }

        public virtual bool IsRefreshTokenAbsent()
        {
            return string.IsNullOrEmpty(this.TokenSource == null ? null : this.TokenSource.GetRefreshToken());
        }

        /// <summary>
        /// Обработка OK запроса
        /// Если токен не был, и сервер его предоставил, то установить токен
        /// </summary>
        protected virtual void ResponseOk(HttpWebResponse httpResponse)
        {
            UnauthorizedLastTime = false;
            // Server tokens are taken only when no access token is held. A missing header yields
            // null, which is stored as is.
            if (IsTokenAbsent())
            {
                string serverToken = httpResponse.Headers[HEADER_NAME_TOKEN];
                string serverRefreshToken = httpResponse.Headers[HEADER_NAME_REFRESH_TOKEN];
                if (this.TokenSource != null)
                {
                    this.TokenSource.SetToken(Login, serverToken, serverRefreshToken);
                }
            }
        }

        /// <summary>
        /// Обработка ошибки запроса
        /// При ошибке освободить токен, чтобы запросить при следующем запросе
        /// </summary>
        protected virtual void ResponseUnauthorized()
        {
            // Clearing the token makes the next Request fall back to the refresh token or to
            // Basic, as ResetToken decides.
            UnauthorizedLastTime = true;
            ResetToken();
        }

        public bool UnauthorizedLastTime
        {
            get { return unauthorizedLastTime; }
            protected set { unauthorizedLastTime = value; }
        }

        

        private void SetHeader(WebRequest webRequest, string headerKey, string headerValue, bool toBase64)
        {
            try
            {
                if (toBase64 && !string.IsNullOrEmpty(headerValue))
                {
                    headerValue = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(headerValue));
                }
                // An existing key is overwritten, so repeated calls on the same request keep one
                // value per header. Empty values are written unencoded.
                List<string> headersExisted = new List<string>(webRequest.Headers.AllKeys);
                if (headersExisted.Contains(headerKey))
                {
                    webRequest.Headers[headerKey] = headerValue;
                }
                else
                {
                    webRequest.Headers.Add(headerKey, headerValue);
                }
            }
            catch(Exception ex)
            {
                // A failure is logged as a warning instead of being thrown, and the Authorization
                // value is masked in the log.
                string loggedValue = headerKey == HEADER_NAME_AUTHORIZATION ? "***" : headerValue;
                Log.Write(String.Format(LR.Get("Не удалось установить заголовок веб-запроса '{0}'='{1}'"), headerKey, loggedValue), ex, Log.LogType.Warning);
            }
        }

        private void ResetToken()
        {
            if (this.TokenSource != null)
            {
                // If an access token is held, only that token is cleared and the refresh token
                // stays for the next request. If it was already empty, both tokens are cleared. So
                // a 401 on a bearer request leads to a refresh attempt, and a second 401 leads to
                // Basic.
                if (!string.IsNullOrEmpty(this.TokenSource.GetToken()))
                {
                    this.TokenSource.SetToken(Login, null);
                }
                else
                {
                    this.TokenSource.SetToken(Login, null, null);
                }
            }
        }
    }
}
