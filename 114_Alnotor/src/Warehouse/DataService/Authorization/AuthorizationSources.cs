using System.Collections.Generic;
using System.Security.Principal;

using Alnotor.Security;

namespace Alnotor.Warehouse.DataService.Authorization
{
    // The contracts between the data server's authentication module, its controllers and sources, written from their
    // callers (HttpModuleAuthentication, AuthenticationController, AuthorizationController, AuthorizationRoleSource,
    // AuthorizationTokenSource, IPFilterService).

    /// <summary>
    /// A user together with the device the user signs in from.
    /// </summary>
    public interface IUserKey
    {
        string Login { get; set; }
        string Device { get; set; }
    }

    /// <summary>
    /// What the authentication reads from the current request.
    /// </summary>
    public interface IRequestSource
    {
        string GetDeviceValue();
        string GetAthorizationValue();
        string GetIPAddress();
        /// <summary>
        /// The X-Forwarded-For list of a request that came through a proxy.
        /// </summary>
        string GetIPAddressForwarder();
        bool IsInternalSoapAction();
        bool IsUpdateSoapAction();
    }

    /// <summary>
    /// The HTTP side of the current request, for the REST sign-in API.
    /// </summary>
    public interface IHttpRequestSource
    {
        string GetHttpMethod();
        string GetParamByName(string name);
        string GetContent();
        string GetPath();
    }

    /// <summary>
    /// Whether the data storage has been initialized and can answer.
    /// </summary>
    public interface IStorageSource
    {
        bool IsInitialized { get; }
    }

    /// <summary>
    /// Checks of a user's sign-in.
    /// </summary>
    public interface ILoginSource
    {
        bool AuthenticateAtDevice(string deviceId);
        bool AuthenticateAtLogin(string login, string password, out string realLogin);
        bool AuthenticateAtToken(string token, string ipAdress, string deviceId);
        TokenInfoCreated CreateTokenRandom24h(IUserKey userKey);
        TokenInfoCreated GetExistAtAccessToken(string token);
        bool DeleteToken(string token);
    }

    /// <summary>
    /// The principals and tokens of the signed-in users.
    /// </summary>
    public interface IRoleSource : ILoginSource
    {
        void Init(IAuthorizationTokenSource tokenSource);
        TokenInfoCreated CreateTokenUnlimit(IUserKey userKey);
        TokenInfoCreated RefreshToken(string tokenRefresh, string ipAdress, string deviceId);
        GenericPrincipal GetPrincipalAtToken(string token);
        GenericPrincipal GetPrincipalAtUserKey(IUserKey userKey);
        GenericPrincipal GetPrincipalInternalUser();
        GenericPrincipal GetPrincipalSuperUser();
        GenericPrincipal GetPrincipalUpdateUser();
    }

    /// <summary>
    /// The user-token pairs.
    /// </summary>
    public interface IAuthTokenSource
    {
        bool AddToken(string user, string token, RoleUserGroup role);
        bool AddToken(string user, TokenInfo tokenInfo);
        FindedUserInfo FindUserAtToken(string token);
        FindedUserInfo FindUserAtRefreshToken(string tokenRefresh);
        bool DeleteToken(string tokenAcces);
    }

    /// <summary>
    /// The stored user-token pairs (the authorization file).
    /// </summary>
    public interface IAuthorizationTokenSource : IAuthTokenSource
    {
        void Load();
        void Save();
        void ClearNotExistInList(IEnumerable<string> list);
    }

    /// <summary>
    /// The roles allowed to download a file of the data folder.
    /// </summary>
    public interface IFileAuthorizationSource
    {
        RoleUserGroup[] GetRoles(string fileName);
    }
}
