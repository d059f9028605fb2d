/*
 * Authenticates mobile-client users, then issues, looks up and revokes their bearer tokens, and
 * turns a token back into a GenericPrincipal for the authorization checks. Logins are checked
 * against the database users of Alnotor.Warehouse.Authorization, with a Windows logon as a
 * fallback whose successes are remembered per instance in _winLogonUserDic. Tokens live in
 * TokenSource, which Init loads once and which is saved after each change. Init also subscribes to
 * OnPersist, so token entries of users who no longer exist are purged whenever the user list is
 * persisted. Until Init runs, TokenSource is null and most token methods return null or false.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;

using Alnotor.Security;
using Alnotor.Warehouse.Helpers;

#endregion

namespace Alnotor.Warehouse.DataService.Authorization
{
    // Источник ролей для проверки доступа
    // !!! Источник хранит ссылки на глобальный объекты, которые, при поступлении событий обновления, заменяется на новые. Экземпляр источника ролей необходимо пересоздавать при каждом новом запросе.

    // Источник хранит ссылки на глобальный объекты, которые, при поступлении событий обновления, заменяется на новые. Экземпляр источника данных необходимо пересоздавать при каждом новом запросе. Иначе будут проблемы с многопоточностью из-за рассогласованности ссылок в чем-то этом источнике и "реальных" объектах, получаеммых по адресам, хорнимых в источнике данных.

    public class AuthorizationRoleSource : IRoleSource, ILoginSource
    {
        /// <summary>
        /// 24 × 60 × 60 = 86400 seconds.
        /// </summary>
        private const int TIMEOUT_OF_24_HOUR_IN_SECONDS = 86400;

        private bool _initialized;
        private Dictionary<string, string> _winLogonUserDic;
        /// <summary>
        /// Appended to a Windows login before it seeds a deterministic token, so a Windows user and
        /// a database user with the same name get different tokens.
        /// </summary>
        private readonly string ADDITIONAL_KEY_WIN = "_WinUser";

        public AuthorizationRoleSource()
        {
            _winLogonUserDic = new Dictionary<string, string>();
        }

        public IAuthorizationTokenSource TokenSource { get; private set; }

        /// <summary>
        /// Runs once per instance: a second call, or a null source, returns without effect.
        /// Removing the handler before adding it keeps it from being attached twice.
        /// </summary>
        public void Init(IAuthorizationTokenSource tokenSource)
        {
            if (_initialized || tokenSource == null) return;

            TokenSource = tokenSource;
            TokenSource.Load();
            ClearNotExistedUsers();
            Alnotor.Warehouse.Authorization.OnPersist -= Authorization_OnPersist;
            Alnotor.Warehouse.Authorization.OnPersist += Authorization_OnPersist;
            _initialized = true;
        }

        ~AuthorizationRoleSource()
        {
            Alnotor.Warehouse.Authorization.OnPersist -= Authorization_OnPersist;
        }

        private void Authorization_OnPersist(object sender, EventArgs e) // обновление списка пользователей база --> список токенов
        {
            ClearNotExistedUsers();
        }

        /// <summary>
        /// A single MD5 instance shared by the static GetMd5Hash.
        /// </summary>
        private static System.Security.Cryptography.MD5 _md5 = System.Security.Cryptography.MD5.Create();

        /// <summary>
        /// 32 random bytes, Base64-encoded, created once per process. As a result,
        /// CreateTokenUnlimit yields a different token for the same login and device after a
        /// restart.
        /// </summary>
        private static readonly string _tokenSalt = CreateTokenSalt();

        private static string CreateTokenSalt()
        {
            var bytes = new byte[32];
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// The login names are the identity names of the predefined principals built by
        /// GetPrincipalInternalUser, GetPrincipalSuperUser and GetPrincipalUpdateUser.
        /// </summary>
        public const string ADMIN_LOGIN_NAME = "AdministratorLogin";
        public const string INTERNAL_LOGIN_NAME = "InternalLogin";
        public const string GUEST_LOGIN_NAME = "GuestLogin";
        public const string ADMIN_ROLE_NAME = "AdministratorRole";
        public const string INTERNAL_ROLE_NAME = "InternalRole";
        public const string GUEST_ROLE_NAME = "Guest";

        #region ILoginSource

        public bool AuthenticateAtDevice(string deviceId)
        {
            return true;
        }

        // при каждом входе в программу Мобильный Склад 10, пользоватлеяи вводят логин и пароль.
        // Логин вводится визуально, а пароль штрихкодом
        // Пользователь может встречаться несколько раз, с разными паролями - они все верные
        public bool AuthenticateAtLogin(string login, string password, out string realLogin)
        {
            // Tries, in order, the password as given, then the values of
            // MD5.ComputeMD5HashFromString and MD5.Digest for the upper-cased password, and
            // finally a Windows logon. The first success wins, and realLogin comes from that
            // attempt.
            if (_AuthenticateAtLogin(login, password, out realLogin)) return true;

            if (password != null)
            {
                if (_AuthenticateAtLogin(login, MD5.ComputeMD5HashFromString(password.ToUpper()).ToString(),
                    out realLogin)) return true;

                if (_AuthenticateAtLogin(login, MD5.Digest(password.ToUpper()).ToString(), out realLogin)) return true;
            }

            // From here on realLogin is the login as typed, even when it is empty.
            realLogin = login;
            if (!string.IsNullOrEmpty(login))
            {
                // Any earlier Windows success for this login is forgotten first, so a failed
                // Windows logon also removes the login from the remembered set.
                if (_winLogonUserDic.ContainsKey(login))
                    _winLogonUserDic.Remove(login);
                var winAutenticate = new Alnotor.Infrastructure.Security.WinAuthenticate();
                var userRoleByWindows = winAutenticate.LogonAdmin(login, password);
                if (userRoleByWindows != null)
                {
                    // The value returned by LogonAdmin is stored, but the token code here only
                    // tests that the key exists and assigns RoleUserGroup.Selector.
                    _winLogonUserDic.Add(login, userRoleByWindows);
                    return true;
                }
            }
            return false;
        }

        private bool _AuthenticateAtLogin(string login, string password, out string realLogin)
        {
            // An empty login means the password is a scanned barcode: the user is found by
            // barcode, and realLogin becomes that user's name. When a login is given, the stored
            // password must equal the given one exactly.
            if (string.IsNullOrEmpty(login))
            {
                realLogin = null;
                User findedUser = Alnotor.Warehouse.Authorization.Users.FindByBarcode(password);
                if (findedUser != null)
                {
                    realLogin = findedUser.Name;
                    return true;
                }
            }
            else
            {
                realLogin = login;
                User findedUser = Alnotor.Warehouse.Authorization.Users.FindByName(login);
                if (findedUser != null)
                {
                    return findedUser.Password == password.ToString();
                }
            }

            return false;
        }

        public bool AuthenticateAtToken(string token, string ipAdress, string deviceId)
        {
            // The token must exist, and its IsActual check must pass for the given address and
            // device.
            FindedUserInfo findedUser = FindUserAtToken(token);
            if (findedUser == null) return false;
            return findedUser.Token.IsActual(ipAdress, deviceId);
        }
        #endregion

        #region TokenManage

        /// <summary>
        /// Keeps only the token entries whose user name is a database user or a Windows login
        /// remembered by this instance at the moment of the call, then saves the file.
        /// </summary>
        private void ClearNotExistedUsers()
        {
            TokenSource.ClearNotExistInList(
                Alnotor.Warehouse.Authorization.Users.Cast<User>().Select(x => x.Name).Union(_winLogonUserDic.Select(x => x.Key)));
            TokenSource.Save();
        }

        // со штрихкода назеркалится только логин, но и пароль,
        // что бы при следующем запросе не вводить пот раз
        // пользователь использует одни и тот же токен бесконечно
        // До его удаления из списка пользователей
        public TokenInfoCreated CreateTokenUnlimit(IUserKey userKey)
        {
            // Passes the static CreateTokenUnlimit as the generator, so the token is the MD5 hash
            // of the salt, the login key and the device, and it lasts int.MaxValue seconds.
            return CreateToken(userKey, CreateTokenUnlimit);
        }

        // при входе в программу пользователю сгенерируется рандомный пароль,
        // действующий в течении 24 часов после входа в программу
        public TokenInfoCreated CreateTokenRandom24h(IUserKey userKey)
        {
            // Windows logins take precedence and get RoleUserGroup.Selector; otherwise a database
            // user gets the role of their group. An unknown login, or a failed AddToken, returns
            // null.
            if (string.IsNullOrEmpty(userKey.Login)) return null;
            TokenInfoCreated result = null;
            User findedUser = Alnotor.Warehouse.Authorization.Users.FindByName(userKey.Login);
            if (_winLogonUserDic.ContainsKey(userKey.Login))
            {
                var accessRole = RoleUserGroup.Selector;
                result = CreateTokenRandom(TIMEOUT_OF_24_HOUR_IN_SECONDS);
                if (!AddToken(userKey, result, accessRole))
                    result = null;
            }
            else if(findedUser != null)
            {
                var accessRole = findedUser.Group.Role;
                result = CreateTokenRandom(TIMEOUT_OF_24_HOUR_IN_SECONDS);
                if (!AddToken(userKey, result, accessRole))
                    result = null;
            }
            return result;

        }

        private TokenInfoCreated CreateToken(IUserKey userKey, Func<string, string, TokenInfoCreated> ct)
        {
            if (string.IsNullOrEmpty(userKey.Login)) return null;
            TokenInfoCreated result = null;
            // noUserDevice is the login key given to the generator. It is the login for a database
            // user, or the login plus _WinUser when the login is also a remembered Windows logon,
            // which also overrides the role with Selector. If it stays null the login is unknown
            // and null is returned, so the Guest default never reaches AddToken.
            string noUserDevice = null;
            RoleUserGroup accessRole = RoleUserGroup.Guest;
            User findedUser = Alnotor.Warehouse.Authorization.Users.FindByName(userKey.Login);

            if (findedUser != null)
            {
                noUserDevice = userKey.Login;
                accessRole = findedUser.Group.Role;
            }

            if (_winLogonUserDic.ContainsKey(userKey.Login))
            {
                noUserDevice = userKey.Login + ADDITIONAL_KEY_WIN;
                accessRole = RoleUserGroup.Selector;
            }

            if(noUserDevice != null)
            {
                result = ct(noUserDevice, userKey.Device);
                // The generator is deterministic, so the same login and device give the same
                // access token. If that token is already stored, the existing entry is reused and
                // nothing is added or saved.
                if (FindUserAtToken(result.Access_token) == null)
                {
                    if (!AddToken(userKey, result, accessRole))
                        result = null;
                }
            }
            return result;
        }



        public GenericPrincipal GetPrincipalAtToken(string token)
        {
            // If the token's owner is a database user, the principal gets the token string as its
            // identity name and the role of that user's group. Otherwise it gets the owner's name
            // and the role stored with the token. Expiry is not checked here.
            User findUser = FindZalvaVikUserAtToken(token);
            if (findUser != null) return CreatePrincipalZalvaVikUser(token, findUser);

            FindedUserInfo finded = FindUserAtToken(token);
            if (finded != null) return CreatePrincipalPredefined(finded.Name, finded.Role.ToString());

            return null;
        }

        public GenericPrincipal GetPrincipalAtUserKey(IUserKey userKey)
        {
            User findUser = Alnotor.Warehouse.Authorization.Users.FindByName(userKey.Login);
            // Returns null when no database user has this login.
            return CreatePrincipalZalvaVikUser(userKey.Login, findUser);
        }

        public GenericPrincipal GetPrincipalInternalUser()
        {
            return CreatePrincipalPredefined(INTERNAL_LOGIN_NAME, RoleUserGroup.Internal.ToString());
        }

        public GenericPrincipal GetPrincipalSuperUser()
        {
            // The super user carries RoleUserGroup.Selector, the same role given to Windows
            // logons.
            return CreatePrincipalPredefined(ADMIN_LOGIN_NAME, RoleUserGroup.Selector.ToString());
        }

        public GenericPrincipal GetPrincipalUpdateUser()
        {
            return CreatePrincipalPredefined(GUEST_LOGIN_NAME, RoleUserGroup.Guest.ToString());
        }

        private static GenericPrincipal CreatePrincipalPredefined(string identyName, string roleName)
        {
            return new GenericPrincipal(new GenericIdentity(identyName), new[] {roleName});
        }

        private static GenericPrincipal CreatePrincipalZalvaVikUser(string identyName, User findedUser)
        {
            GenericPrincipal result = null;
            if (findedUser != null)
            {
                result = new GenericPrincipal(new GenericIdentity(identyName), new[] {findedUser.Group.Role.ToString()});                
            }
            return result;
        }

        public static TokenInfoCreated CreateTokenUnlimit(string login, string device)
        {
            // int.MaxValue seconds, about 68 years, is used as the unlimited lifetime.
            return CreateTokenAtLoginDevice(login, device, int.MaxValue);
        }

        public static TokenInfoCreated CreateTokenRandom24h()
        {
            return CreateTokenRandom(TIMEOUT_OF_24_HOUR_IN_SECONDS);
        }

        private static TokenInfoCreated CreateTokenAtLoginDevice(string login, string device, int expiresIn)
        {
            // Both strings are fixed for a given salt, login and device. Only the prefix makes the
            // access token differ from the refresh token.
            string accessTokenSource = string.Format("token{0}{1}{2}", _tokenSalt, login, device);
            string refreshTokenSource = string.Format("tokenRefresh{0}{1}{2}", _tokenSalt, login, device);
            return CreateTokenInfo(accessTokenSource, refreshTokenSource, expiresIn);
        }

        private static TokenInfoCreated CreateTokenRandom(int expiresIn)
        {
            // Two independent GUIDs, so neither token can be derived from the other or from the
            // login.
            string accessTokenSource = Guid.NewGuid().ToString();
            string refreshTokenSource = Guid.NewGuid().ToString();
            return CreateTokenInfo(accessTokenSource, refreshTokenSource, expiresIn);
        }

        private static TokenInfoCreated CreateTokenInfo(string tokenAccess, string tokenRefresh, int expiresIn)
        {
            DateTime creationTime = DateTime.Now;
            return new TokenInfoCreated
            {
                Access_token = GetMd5Hash(tokenAccess),
                Refresh_token = GetMd5Hash(tokenRefresh),
                Token_type = "bearer",
                CreationTime = creationTime,
                Expires_in = expiresIn
            };
        }

        private static string GetMd5Hash(string input)
        {
            // Hashes the bytes of the input taken in Encoding.Default. The 16 hash bytes become 32
            // lowercase hex characters.
            byte[] data = _md5.ComputeHash(Encoding.Default.GetBytes(input));
            var sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }

        private User FindZalvaVikUserAtToken(string token)
        {
            var finded = FindUserAtToken(token);
            // Goes from token to owner name to database user, and returns null if either step
            // finds nothing.
            return finded != null ? Alnotor.Warehouse.Authorization.Users.FindByName(finded.Name) : null;
        }

        private FindedUserInfo FindUserAtToken(string token)
        {
            return TokenSource == null ? null : TokenSource.FindUserAtToken(token);
        }

        private bool AddToken(IUserKey userKey, TokenInfoCreated tokenInfo, RoleUserGroup role)
        {
            if (TokenSource == null || userKey == null || tokenInfo == null) return false;
            // The token is stored under userKey.Login, not under the _WinUser key used to generate
            // it, and carries the device from the key. The file is saved even when AddToken
            // returned false.
            var ti = new TokenInfo(tokenInfo.Access_token, tokenInfo.Refresh_token, tokenInfo.Expires_in, role, tokenInfo.CreationTime) {DeviceId = userKey.Device};
            bool result = TokenSource.AddToken(userKey.Login, ti);
            TokenSource.Save();
            return result;
        }

        // Запрос только токенов, соответствующих критериям рандомных либо "бесконечных"
        public TokenInfoCreated GetExistAtAccessToken(string token)
        {
            // Returns the stored values without checking expiry. An empty or unknown token, or a
            // call before Init, gives null.
            if (TokenSource != null && !string.IsNullOrEmpty(token))
            {
                var finded = TokenSource.FindUserAtToken(token);
                if (finded != null)
                    return new TokenInfoCreated() 
                    {
                        Access_token = finded.Token.Token, 
                        Refresh_token = finded.Token.TokenRefresh, 
                        Expires_in = finded.Token.ExpiresIn, 
                        CreationTime = finded.Token.CreationTime,
                        Token_type = "bearer"
                    };
            }
            return null;
        }

        public bool DeleteToken(string token)
        {
            if (TokenSource != null && !string.IsNullOrEmpty(token))
            {
                // The file is saved after every attempt, whether or not a token was removed.
                bool result = TokenSource.DeleteToken(token);
                TokenSource.Save();
                return result;
            }
            return false;
        }

        public TokenInfoCreated RefreshToken(string tokenRefresh, string ipAdress, string deviceId)
        {
            // The old access token is deleted before a new 24-hour random token is issued for the
            // same user name. If that name is no longer a database user or a remembered Windows
            // logon, the old token is already gone and null comes back. A successful new token is
            // saved through AddToken.
            var finded = TokenSource.FindUserAtRefreshToken(tokenRefresh);
            if (finded != null && TokenSource.DeleteToken(finded.Token.Token))
            {
                var userKey = new UserKey(finded.Name);
                return CreateTokenRandom24h(userKey);
            }
            else return null;
        }

        #endregion
        
    }
}
