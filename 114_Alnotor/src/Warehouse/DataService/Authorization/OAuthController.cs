using System;

using Alnotor.Warehouse.DataService.Authorization.IPFilter;
using Newtonsoft.Json;

namespace Alnotor.Warehouse.DataService.Authorization
{
    /// <summary>
    /// The data server's REST sign-in API under /api/ (written from AuthenticationController's calls): requests to
    /// it are answered by the controller and need no SOAP method permission.
    /// </summary>
    public abstract class OAuthController
    {
        protected OAuthController(IRequestSource requestSource)
        {
            RequestSource = requestSource;
        }

        public IRequestSource RequestSource { get; private set; }

        protected abstract string ApiPath { get; }

        protected string Path
        {
            get
            {
                var http = RequestSource as IHttpRequestSource;
                return http == null ? null : http.GetPath();
            }
        }

        public bool IsApiRequest()
        {
            string path = Path;
            return path != null && path.IndexOf(ApiPath, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }

    /// <summary>
    /// Version 1 of the sign-in API: POST /api/v1/session with login and password gives a 24-hour token pair
    /// (a refused sign-in counts against the caller's address, see IPFilterService); with a Bearer token,
    /// GET /api/v1/user/{id}/session returns the token pair and DELETE ends it.
    /// </summary>
    public class OAuthController_V1 : OAuthController
    {
        private readonly ILoginSource _loginSource;
        private readonly IAuthorizationTokenSource _tokenSource;

        public OAuthController_V1(IRequestSource requestSource, ILoginSource loginSource, IAuthorizationTokenSource tokenSource)
            : base(requestSource)
        {
            _loginSource = loginSource;
            _tokenSource = tokenSource;
        }

        protected override string ApiPath { get { return "/api/v1/"; } }

        public bool IsApiAuthenticateRequest()
        {
            return IsApiRequest() && Path.TrimEnd('/').EndsWith("/session", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Signs in with the login and password of the request; null when the request carries none (the
        /// Authorization header is read then).
        /// </summary>
        public AuthResponse Authenticate()
        {
            var http = RequestSource as IHttpRequestSource;
            if (http == null || !string.Equals(http.GetHttpMethod(), "POST", StringComparison.OrdinalIgnoreCase))
                return null;
            string login = http.GetParamByName("login");
            string password = http.GetParamByName("password");
            if (login == null && password == null)
                return null;

            string realLogin;
            if (!_loginSource.AuthenticateAtLogin(login, password, out realLogin))
                return IPFilterService.Instance.ProcessBadAuth(RequestSource, AuthType.LoginPass, password, login);

            TokenInfoCreated token = _loginSource.CreateTokenRandom24h(new UserKey(realLogin, RequestSource.GetDeviceValue()));
            return token == null ? AuthResponse.Create_UnAuthorized() : AuthResponse.Create_Ok_Content(JsonConvert.SerializeObject(token));
        }

        /// <summary>
        /// GET returns the token pair of the given access token; DELETE removes it.
        /// </summary>
        public AuthResponse GetDelete(string token)
        {
            var http = RequestSource as IHttpRequestSource;
            string method = http == null ? null : http.GetHttpMethod();
            if (string.Equals(method, "DELETE", StringComparison.OrdinalIgnoreCase))
                return _loginSource.DeleteToken(token) ? AuthResponse.Create_Ok_Description("deleted") : AuthResponse.Create_NotFound();
            TokenInfoCreated found = _loginSource.GetExistAtAccessToken(token);
            return found == null ? AuthResponse.Create_NotFound() : AuthResponse.Create_Ok_Content(JsonConvert.SerializeObject(found));
        }
    }
}
