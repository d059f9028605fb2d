/*
 * Decides for each request whether the caller gets a principal, a ready-made response, or neither.
 * Authenticate runs a fixed chain of checks and leaves the outcome in the public result properties
 * for the host to read. Internal and update SOAP actions are resolved first, then storage
 * readiness, the IP block list and the settings, all before any token work starts. The token store
 * is one static instance shared by all controllers and built lazily under a lock. Each controller
 * builds its own OAuth handler once and reuses it. Header schemas are dispatched to per-schema
 * actions, which set either Principal and tokens or Response.
 */
using System;
using System.Security.Principal;
using Alnotor.Infrastructure;
using System.IO;
using Alnotor.Warehouse.DataService.Authorization;
using Alnotor.Common;
using Alnotor.Warehouse.DataService.Authorization.IPFilter;

namespace Alnotor.Warehouse.DataService.Authorization
{
  /// <summary>
  /// Results of one Authenticate call stay readable until the next call clears them, so the result
  /// properties must be read between one call and the next.
  /// </summary>
  public class AuthenticationController
  {
    public AuthenticationController(IAuthSettings authSett, IRequestSource requestSource, IRoleSource roleSource, IStorageSource storageSource)
    {
      AuthSett = authSett;
      RequestSource = requestSource;
      RoleSource = roleSource;
      StorageSource = storageSource;
    }

    public IAuthSettings AuthSett { get; private set; }
    public IRequestSource RequestSource { get; private set; }
    public IRoleSource RoleSource { get; private set; }
    public IStorageSource StorageSource { get; private set; }
    /// <summary>
    /// Null until the first Authenticate call that passes the settings checks, so NeedAuthorize
    /// treats an unset handler as non-API.
    /// </summary>
    public OAuthController AuthApi { get { return _oauth; } }

    //result
    public AuthResponse Response { get; private set; }
    /// <summary>
    /// Set on success, while Response is set on refusal. Both null means the request was neither
    /// accepted nor refused, as happens on missing sources, missing settings or an unknown schema.
    /// </summary>
    public GenericPrincipal Principal { get; private set; }
    /// <summary>
    /// Filled only by the Basic and RefreshToken paths, so the host can return the new token pair
    /// in response headers.
    /// </summary>
    public string TokenAccess { get; private set; }
    public string TokenRefresh { get; private set; }

    /// <summary>
    /// Static, so one token store is shared by every controller in the process; _lock guards its
    /// creation.
    /// </summary>
    private static AuthorizationTokenSource _authTokenSource;
    private OAuthController_V1 _oauth;
    /// <summary>
    /// Name of the token store file, placed in the Server folder under PathConfiguration.MainPath
    /// when the store is first built.
    /// </summary>
    private string _fileName = "Alnotor.Warehouse.AuthorizationTokens.smc";

    private static Object _lock = new object();

    public void Authenticate()
    {
      // Clears the previous call's results so that a refused or skipped request cannot carry over
      // a principal or tokens.
      Response = null;
      Principal = null;
      TokenAccess = null;
      TokenRefresh = null;
      #region Interface
      {
        if (RequestSource == null || RoleSource == null || StorageSource == null)
        {
          return;
        }
      }
      #endregion
      #region Internal
      // Internal and update actions are checked before initialization, the IP filter and the
      // settings. They get their fixed principals even when storage is not ready or auth is
      // switched on.
      if (RequestSource.IsInternalSoapAction())
      {
        Principal = RoleSource.GetPrincipalInternalUser();
        return;
      }
      #endregion

      #region UpdateSoapAction
      if (RequestSource.IsUpdateSoapAction())
      {
        Principal = RoleSource.GetPrincipalUpdateUser();
        return;
      }
      #endregion

      #region Not initialized
      // Every later step needs initialized storage, so callers get service-unavailable here rather
      // than an authentication error.
      if (StorageSource.IsInitialized == false)
      {
        SetResponseServiceUnavailable();
        return;
      }
      #endregion

      #region IP filter
      if (IPFilterService.Instance.IsBlockedIP(RequestSource))
      {
        Response = AuthResponse.Create_Forbidden();
        return;
      }
      #endregion

      #region Settings
      {
        if (AuthSett == null)
        {
          return;
        }
        if (!AuthSett.UseAuth())
        {
          //Тут пошли как суперпользователь.
          Principal = RoleSource.GetPrincipalSuperUser();
          return;
        }
        // Device-only mode authenticates by the device header alone and never creates the token
        // store or the OAuth handler.
        if (AuthSett.UseDeviceAuthOnly())
        {
          DeviceOnlyAction();
          return;
        }
      }
      // Concurrent controllers can reach this point at once; the lock ensures the shared store is
      // created only once per process.
      lock (_lock)
      {
        if (_authTokenSource == null)
        {
          string pathMain = PathConfiguration.MainPath;
          string pathServer = Path.Combine(pathMain, "Server");
          string pathFile = Path.Combine(pathServer, _fileName);
          _authTokenSource = new AuthorizationTokenSource(pathFile);
        }
      }
      // RoleSource is bound to the shared store once per controller, before the OAuth handler that
      // depends on it is created. RoleSource must also implement ILoginSource, or the cast throws.
      if (_oauth == null)
      {
        RoleSource.Init(_authTokenSource);
        _oauth = new OAuthController_V1(RequestSource, (ILoginSource)RoleSource, (IAuthorizationTokenSource)_authTokenSource);
      }

      // A session API request that the handler answers ends here; a null answer falls through to
      // header authentication.
      if (_oauth.IsApiAuthenticateRequest())
      {
        // /api/v1/session
        Response = _oauth.Authenticate();
        if (Response != null)
        {
          return;
        }
      }

      var authParser = new AuthTagHeaderParser(RequestSource.GetAthorizationValue());
      // An unknown schema after a successful parse ends with no principal and no response; only a
      // failed parse yields Unauthorized.
      if (authParser.TryParseLoginPass())
      {
        switch (authParser.Schema)
        {
          case "Basic":
            SchemaBasicAction(authParser);
            return;
          case "Bearer":
            SchemaBearerAction(authParser);
            return;
          case "RefreshToken":
            SchemaRefreshTokenAction(authParser);
            return;
        }
        return;
      }
      // Ошибка авторизации
      SetResponseUnathorized();
      return;
      #endregion
    }

    /// <summary>
    /// Returns false for requests the OAuth handler recognizes as API requests, so the
    /// authorization step lets them through. Before the handler exists, every request needs
    /// authorization.
    /// </summary>
    public bool NeedAuthorize()
    {
      if (AuthApi != null && AuthApi.IsApiRequest())
      {
        return false;
      }
      return true;
    }

    #region Actions
    private void DeviceOnlyAction()
    {
      // On success the principal is keyed by the device alone, with no login.
      string device = RequestSource.GetDeviceValue();
      if (RoleSource.AuthenticateAtDevice(device))
      {
        var user = new UserKey();
        user.Device = device;
        Principal = RoleSource.GetPrincipalAtUserKey(user);
      }
      else
      {
        SetResponseUnathorized();
      }
    }

    private void SchemaBearerAction(AuthTagHeaderParser authParser)
    {
      string ip = RequestSource.GetIPAddress();
      string device = RequestSource.GetDeviceValue();
      // A valid token on a session API request gets the handler's response instead of a principal.
      if (RoleSource.AuthenticateAtToken(authParser.Token, ip, device))
      {
        if (_oauth.IsApiAuthenticateRequest())
        {
          // /api/v1/user/1/session
          Response = _oauth.GetDelete(authParser.Token);
          return;
        }
        Principal = RoleSource.GetPrincipalAtToken(authParser.Token);
      }
      else
      {
        SetResponseUnathorized();
      }
    }

    private void SchemaRefreshTokenAction(AuthTagHeaderParser authParser)
    {
      #region RefreshToken Action
      string ip = RequestSource.GetIPAddress();
      string device = RequestSource.GetDeviceValue();
      // A null result means the refresh token was refused. Otherwise the new pair is exposed and
      // the principal is taken from the new access token.
      TokenInfoCreated token = RoleSource.RefreshToken(authParser.RefreshToken, ip, device);
      if (token != null)
      {
        if (_oauth.IsApiAuthenticateRequest())
        {
          // /api/v1/user/1/session
          Response = _oauth.GetDelete(token.Access_token);
          return;
        }
        TokenAccess = token.Access_token;
        TokenRefresh = token.Refresh_token;
        Principal = RoleSource.GetPrincipalAtToken(token.Access_token);
      }
      else
      {
        SetResponseUnathorized();
      }
      #endregion
    }

    private void SchemaBasicAction(AuthTagHeaderParser authParser)
    {
      #region Basic Action
      string login;
      string device = RequestSource.GetDeviceValue();
      // With DeviceAuth on, the device is checked before the password, so an unknown device is
      // refused without a login attempt.
      if (AuthSett.DeviceAuth)
      {
        if (!RoleSource.AuthenticateAtDevice(device))
        {
          SetResponseUnathorized();
          return;
        }
      }

      RequestSource.GetIPAddress();
      if (RoleSource.AuthenticateAtLogin(authParser.Login, authParser.Password, out login))
      {
        var user = new UserKey(login, device);
        // Each successful login issues a fresh token pair, which the host returns in response
        // headers.
        TokenInfoCreated token = RoleSource.CreateTokenUnlimit(user);
        TokenAccess = token.Access_token;
        TokenRefresh = token.Refresh_token;
        Principal = RoleSource.GetPrincipalAtToken(token.Access_token);
      }
      else
      {
        // A failed login is passed to the IP filter with the login and password, and whatever the
        // filter returns becomes the response.
        Response = IPFilterService.Instance.ProcessBadAuth(RequestSource, AuthType.LoginPass, authParser.Password, authParser.Login);
      }
      #endregion
    }
    #endregion

    private void SetResponseUnathorized()
    {
      Response = AuthResponse.Create_UnAuthorized();
    }

    private void SetResponseServiceUnavailable()
    {
      Response = AuthResponse.Create_ServiceUnAvailable();
    }

  }
}
