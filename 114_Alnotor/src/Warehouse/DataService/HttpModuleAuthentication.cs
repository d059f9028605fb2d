/*
 * Hooks authentication and authorization into the ASP.NET request pipeline, and also acts as the
 * request, HTTP and storage source the controller reads from. On AuthenticateRequest it stores the
 * current application and SOAP action in fields and runs the controller. It then either ends the
 * request with the controller's response or attaches the principal and any new tokens. On
 * AuthorizeRequest, which runs afterwards, a separate checker decides whether that principal may
 * reach the path and SOAP action. The source methods read only the request captured at
 * authentication, so they are meaningful only after that handler has started.
 */
using System;
using System.Web;
using Alnotor.Infrastructure;
using Alnotor.Common;
using System.Security.Principal;
using Alnotor.Warehouse.DataService.Authorization;
using System.Text;
using System.Net;
using System.IO;

namespace Alnotor.Warehouse.DataService
{
  public class HttpModuleAuthentication : IHttpModule, IRequestSource, IHttpRequestSource, IStorageSource
  {
    #region HttpModuleAuthentication

    /// <summary>
    /// Static, so every module instance shares one settings object.
    /// </summary>
    private static SettingsWarper _settings = new SettingsWarper();

    private HttpApplication _context;
    /// <summary>
    /// One controller per module instance, which keeps its OAuth handler across requests.
    /// </summary>
    private AuthenticationController _authenticate;
    private Authorization_Data_Update _authorizate;

    public void Dispose()
    {
      // Removes the same handlers that Init added; does nothing if Init never ran.
      if (_context != null)
      {
        _context.AuthenticateRequest -= new EventHandler(Context_AuthenticateRequest);
        _context.AuthorizeRequest -= new EventHandler(Context_AuthorizeRequest);
      }
    }

    public void Init(HttpApplication context)
    {
      _context = context;
      context.AuthenticateRequest += new EventHandler(Context_AuthenticateRequest);
      context.AuthorizeRequest += new EventHandler(Context_AuthorizeRequest);
      // The module passes itself as both request source and storage source, so the controller sees
      // the request that Context_AuthenticateRequest captures.
      _authenticate = new AuthenticationController(_settings, this, new AuthorizationRoleSource(), this);
      _authorizate = new Authorization_Data_Update();
      var source = new MockFileAuthSourceHttpUnit();
      source.Init();
      _authorizate.FileAuthorizationSource = source;
    }

    public bool IsInitialized
    {
      get { return DataStorage.IsInitialized; }
    }

    private void Context_AuthorizeRequest(object sender, EventArgs e)
    {
      try
      {
        var app = ((HttpApplication)sender);
        string soapAction = app.Request.Params.Get(HttpHelper.SOAP_ACTION);
        string path = app.Request.RawUrl;
        // Authorization applies only when storage is ready and auth is on; otherwise the request
        // passes without a permission check.
        if (DataStorage.IsInitialized && _authenticate.AuthSett.UseAuth())
        {
          if (!_authenticate.NeedAuthorize())
          {
            return;
          }

          // app.Context.User here is the principal assigned in Context_AuthenticateRequest.
          bool permit = _authorizate.IsPermit(path, soapAction, app.Context.User);
          if (!permit)
          {
            CompleteRequest(app, _authorizate.Response.Code, _authorizate.Response.Description, null);
          }
        }
      }
      catch (Exception ex)
      {
        Log.Write(ex);
        // Any error while authorizing ends the request with 500 instead of letting it through.
        CompleteRequest((HttpApplication)sender, HttpStatusCode.InternalServerError, "Internal Server Error");
      }
    }

    private void Context_AuthenticateRequest(object sender, EventArgs e)
    {
      try
      {
        var app = ((HttpApplication)sender);
        // These fields must be set before Authenticate, because the source methods it calls read
        // them.
        _appAuthenticate = app;
        _soapActionAuthenticate = app.Request.Params.Get(HttpHelper.SOAP_ACTION);
        _authenticate.Authenticate();
        if (_authenticate.Response != null)
        {
          // авторизация запрещена
          CompleteRequest(app, _authenticate.Response.Code, _authenticate.Response.Description, _authenticate.Response.Content);
        }
        else
        {
          // Only Basic and refresh logins set tokens, and both headers are always sent together.
          if (_authenticate.TokenAccess != null)
          {
            app.Response.AppendHeader(HttpHelper.HEADER_NAME_TOKEN, _authenticate.TokenAccess);
            app.Response.AppendHeader(HttpHelper.HEADER_NAME_REFRESH_TOKEN, _authenticate.TokenRefresh);
          }
          app.Context.User = _authenticate.Principal;
        }
      }
      catch (Exception ex)
      {
        // Errors are only logged; the request continues without a user, and the decision is left
        // to the authorization step.
        Log.Write(ex);
      }
    }

    private void CompleteRequest(HttpApplication app, HttpStatusCode statusCode, string descriptionResponse)
    {
      CompleteRequest(app, (int)statusCode, descriptionResponse);
    }

    private void CompleteRequest(HttpApplication app, int statusCode, string descriptionResponse, string output = null)
    {
      app.Response.StatusCode = statusCode;
      app.Response.StatusDescription = descriptionResponse;
      if (!String.IsNullOrEmpty(output))
      {
        byte[] data = Encoding.ASCII.GetBytes(output);
        Stream outputStream = app.Response.OutputStream;
        // ASCII gives one byte per character, so output.Length equals data.Length; non-ASCII
        // characters become '?'.
        outputStream.Write(data, 0, output.Length);
      }
      // Skips the rest of the pipeline, including the handler, and jumps to the end of the
      // request.
      app.CompleteRequest();
    }

    #endregion

    #region IRequestAuthSource

    private HttpApplication _appAuthenticate;
    private string _soapActionAuthenticate;

    public string GetDeviceValue()
    {
      // The header is expected to be Base64-encoded UTF-8. If decoding fails, the raw header value
      // is returned unchanged, and a missing header gives null.
      string result = _appAuthenticate.Request.Headers[HttpHelper.HEADER_NAME_DEVICE_ID];
      try
      {
        if (!String.IsNullOrEmpty(result))
        {
          result = Encoding.UTF8.GetString(Convert.FromBase64String(result));
        }
      }
      catch
      {
      }
      return result;
    }

    public string GetAthorizationValue()
    {
      // The same decoding rule as for the device header applies to the whole Authorization header
      // value.
      string result = HttpHelper.GetRequestHeaderName(HttpRequestHeader.Authorization);
      result = _appAuthenticate.Request.Headers[result];
      try
      {
        if (!String.IsNullOrEmpty(result))
        {
          result = Encoding.UTF8.GetString(Convert.FromBase64String(result));
        }
      }
      catch
      {
      }
      return result;
    }

    public string GetIPAddress()
    {
      string ip = _appAuthenticate.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
      if (!String.IsNullOrEmpty(ip))
      {
        string[] ipRange = ip.Split(',');
        if (ipRange.Length > 0)
        {
          return ipRange[0];
        }
      }
      return _appAuthenticate.Request.ServerVariables["REMOTE_ADDR"];
    }

    public string GetIPAddressForwarder()
    {
      return _appAuthenticate.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
    }

    public bool IsInternalSoapAction()
    {
      if (_appAuthenticate == null || _soapActionAuthenticate == null)
      {
        return false;
      }
      // Only loopback callers can use the initialize and check-connection actions without
      // credentials; a matching action from any other address returns false.
      string addr = _appAuthenticate.Request.UserHostAddress;
      if (addr == "localhost" || addr == "127.0.0.1" || addr == "::1")
      {
        return _soapActionAuthenticate.Contains(SoapState.ACTION_INITIALIZE_SERVICE) ||
               _soapActionAuthenticate.Contains(SoapState.ACTION_CHECK_CONNECTION);
      }
      return false;
    }

    public bool IsUpdateSoapAction()
    {
      if (_soapActionAuthenticate == null)
      {
        return false;
      }
      // Update actions are recognized by substring, whatever the caller's address.
      return _soapActionAuthenticate.Contains(SoapState.ACTION_MAIN_UPDATE) ||
               _soapActionAuthenticate.Contains(SoapState.ACTION_USER_UPDATE);
    }
    #endregion

    #region IHttpRequestSource

    public string GetHttpMethod()
    {
      return _appAuthenticate.Request.HttpMethod;
    }

    public string GetParamByName(string name)
    {
      try
      {
        // Lookup errors yield null instead of reaching the caller.
        return _appAuthenticate.Request.Params[name];
      }
      catch
      {
        return null;
      }
    }

    public string GetContent()
    {
      return ReadInputContent(_appAuthenticate.Request);
    }

    public string GetPath()
    {
      return _appAuthenticate.Request.Path;
    }

    private static string ReadInputContent(HttpRequest request)
    {
      // Only session API requests have their body read; other paths give null. The body is read at
      // its reported stream length in a single Read call and decoded as UTF-8.
      if (request.Path.Contains("/api/v1/session"))
      {
        Stream paramStream = request.InputStream;
        int length = Convert.ToInt32(paramStream.Length);
        byte[] paramsArray = new byte[length];
        paramStream.Read(paramsArray, 0, length);
        return Encoding.UTF8.GetString(paramsArray);
      }
      return null;
    }
    #endregion
  }
}
