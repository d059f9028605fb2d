/*
 * Adds device, shared and Authorization headers to outgoing web requests and updates a token store
 * from the responses. After SetCredentials, Request sends Basic login:password until a token is
 * held, then Bearer; with only a refresh token it sends RefreshToken. Response stores TokenMS and
 * RefreshTokenMS from an OK reply when no token is held, while a 401 sets UnauthorizedLastTime and
 * resets the token. Without a TokenSource both token checks report absent, so requests use Basic.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Text;
using Alnotor.Common;

namespace Alnotor.Security
{
	public class ClientAuthenticate : IDeviceIdSource
	{
        protected string _password;
        protected bool savePermanently;

        public ClientAuthenticate()
        {
            // The instance is its own device-id source by default; assigning another changes the
            // DeviceId header, and null sends it empty.
            this.DeviceIdSource = this;
        }

        public ITokenSource TokenSource { get; set; }
        public IDeviceIdSource DeviceIdSource { get; set; }
        private string Login { get; set; }

        /// <summary>
        /// The login the credentials were last set for.
        /// </summary>
        public string GetLogin()
        {
            return Login;
        }

        public void SetCredentials(string login, string password, bool savePermanently = false)
        {
            // Identical credentials return early, keeping any stored token and the earlier
            // savePermanently choice.
            if (Login == login && _password == password)
                return;

            this.savePermanently = savePermanently;
            Warehouse.MD5.IsOnlyOldAlgCreating = false;
            // Tokens are reset while Login still holds the previous login, so the store entry for
            // the old user is cleared before the new login is set.
            ResetToken();
            if (this.TokenSource != null)
                this.TokenSource.SetToken(this.Login, null, null, this.savePermanently);
            Login = login;
            _password = password;
        }
        
        /// <summary>
        /// Headers that every request of the process carries (the designer sends "ClientType: Panel").
        /// </summary>
        public static Dictionary<string, string> GeneralHeadersValue { get; } = new Dictionary<string, string>();

        public void Request(WebRequest webRequest)
        {
            string deviceId = DeviceIdSource == null ? string.Empty : DeviceIdSource.GetDeviceId();
            deviceId = deviceId == null ? string.Empty : deviceId;
            SetHeader(webRequest, HttpHelper.HEADER_NAME_DEVICE_ID, deviceId, true);
            // General headers follow DeviceId and are not encoded; a general entry with the same
            // key replaces the earlier value, and the Authorization header set below replaces any
            // general one.
            foreach (KeyValuePair<string, string> header in GeneralHeadersValue)
                SetHeader(webRequest, header.Key, header.Value, false);
            
            string type = null;
            string value = null;

            if (IsTokenAbsent())
            {
                if (IsRefreshTokenAbsent())
                {
                    type = "Basic";
                    // A null login formats as empty, giving ':password'.
                    value = String.Format("{0}:{1}", Login, this._password);
                }
                else
                {
                    type = "RefreshToken";
                    value = this.TokenSource == null ? null : this.TokenSource.GetRefreshToken();
                }
            }
            else
            {
                type = "Bearer";
                value = this.TokenSource == null ? null : this.TokenSource.GetToken();
            }

            // The whole 'scheme value' string, scheme included, is Base64-encoded from UTF-8, so
            // 'Bearer abc' goes out encoded as one value.
            SetHeader(webRequest, HttpHelper.GetRequestHeaderName(HttpRequestHeader.Authorization),
                String.Format("{0} {1}", type, value), true);
        }

        public void Response(HttpWebResponse httpResponse)
        {
            if (httpResponse == null) 
                return;

            // Statuses other than 200 and 401 leave the state untouched.
            switch (httpResponse.StatusCode)
            {
                case HttpStatusCode.OK:
                    ResponseOk(httpResponse);
                    break;

                case HttpStatusCode.Unauthorized:
                    ResponseUnauthorized();
                    break;
            }
        }
        
        public virtual bool IsTokenAbsent()
        {
            return string.IsNullOrEmpty(this.TokenSource == null 
                ? null 
                : this.TokenSource.GetToken());
        }

        public virtual bool IsRefreshTokenAbsent()
        {
            return string.IsNullOrEmpty(this.TokenSource == null
                ? null
                : this.TokenSource.GetRefreshToken());
        }

        protected virtual void ResponseOk(HttpWebResponse httpResponse)
        {
            UnauthorizedLastTime = false;

            // Tokens are taken only when none is held, so an OK reply never replaces a current
            // token; missing headers are passed on as null.
            if (IsTokenAbsent())
            {
                string token = httpResponse.Headers[HttpHelper.HEADER_NAME_TOKEN];
                string refreshToken = httpResponse.Headers[HttpHelper.HEADER_NAME_REFRESH_TOKEN];

                if (this.TokenSource != null)
                    this.TokenSource.SetToken(Login, token, refreshToken, this.savePermanently);
            }
        }

        protected virtual void ResponseUnauthorized()
        {
            UnauthorizedLastTime = true;
            ResetToken();
        }

        public bool UnauthorizedLastTime { get; protected set; }

        private void SetHeader(WebRequest webRequest, string headerKey, string headerValue, bool toBase64)
        {
            try
            {
                if (toBase64 && !string.IsNullOrEmpty(headerValue))
                    headerValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(headerValue));

                // Empty values skip encoding; an existing key is overwritten, otherwise added, so
                // repeated calls on one request keep a single value.
                var keys = new List<string>(webRequest.Headers.AllKeys);
                if (keys.Contains(headerKey))
                    webRequest.Headers[headerKey] = headerValue;
                else
                    webRequest.Headers.Add(headerKey, headerValue);
            }
            catch (Exception ex)
            {
                // Any failure is logged as a warning instead of thrown, with the Authorization
                // value masked as *** so credentials and tokens do not reach the log.
                string loggedValue = headerKey == HttpHelper.GetRequestHeaderName(HttpRequestHeader.Authorization)
                    ? "***"
                    : headerValue;
                Log.Write(String.Format(LR.Get("Не удалось установить заголовок веб-запроса '{0}'='{1}'"),
                    headerKey, loggedValue), ex, Log.LogType.Warning);
            }
        }

        private void ResetToken()
        {
            if (this.TokenSource != null)
            {
                // With a token present a three-argument SetToken is used; otherwise both token and
                // refresh token are passed as null.
                if (!string.IsNullOrEmpty(this.TokenSource.GetToken()))
                    this.TokenSource.SetToken(this.Login, null, this.savePermanently);
                else 
                    this.TokenSource.SetToken(this.Login, null, null, this.savePermanently);
            }
                
        }

        public string GetDeviceId()
        {
            return WinMachineHardwareId.WinPrefixValue();
        }
    }
}
