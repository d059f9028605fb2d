/*
 * Logs a user in by barcode or by name and password, trying the server first when forced
 * authorization is on or the application uses server authorization. It falls back to the user list
 * stored on the device when there is no server result or the server reported no connection. Both
 * paths reload the local authorization data, require a User or Admin group role, and return an
 * AuthorizationResult. Session state in FormStack.Session carries the current user, the
 * forced-authorization flag, a one-time temporary id and an already-logged-in flag. A successful
 * server connection stores the credentials in ForceAuthLogin and ForceAuthPwd, so
 * TryForceAuthSecondLogin can later resolve the local user and then reset them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using Alnotor.CompactForms;
using Alnotor.Diagnostics;
using Alnotor.Security;

namespace Alnotor.Warehouse.Compact
{
    public static class AuthorizationService
    {
        public static bool IsForceAuth
        {
            get
            {
                // A missing key reads as false; the setter is the only writer shown, and it always
                // stores a bool.
                return FormStack.Session.Contains(@"forceAuth") && (bool)FormStack.Session[@"forceAuth"];
            }
            set
            {
                FormStack.Session[@"forceAuth"] = value;
            }
        }

        public static string ForceAuthPwd { get; set; }

        public static string ForceAuthLogin { get; set; }

        private static AuthorizationResult ProcessServerAuthorization(string login, string password, bool rememberUser)
        {
            // A successful result here carries no user yet; it only means the connection check
            // passed with these credentials.
            var result = AuthenticateByServer(login, password);
            if (result != null && result.Success)
            {
                // The role is checked before any local lookup; on failure the client credentials
                // are reset so they are not kept for later calls.
                if (!CheckRightsOAuth())
                {
                    MainApp.GetOne().ClientAuth.ResetCreditionals();
                    return new AuthorizationResult(LR.Get("The user has insufficient rights to work on the device"), true);
                }

                DataExchanging.LoadAuthorization(true, true);
                var clientAuth = MainApp.GetOne().ClientAuth;
                // A temporary-id login is replaced by the login the client authorization holds, so
                // the lookup by name below uses a real account name.
                if (String.Equals(login, @"__tempuid__", StringComparison.OrdinalIgnoreCase))
                {
                    login = clientAuth.GetLogin();
                }

                // A blank or whitespace login means barcode login, with the barcode passed in
                // password.
                var findedUser = String.IsNullOrEmpty(login.Trim()) ?
                                      Authorization.FindUserByBarcode(password) :
                                      Authorization.Users.FindByName(login);
                if (findedUser == null)
                {
                    return new AuthorizationResult(LR.Get("The user is missing"), true);
                }

                if (!CheckRightsClassicAuth(findedUser))
                {
                    MainApp.GetOne().ClientAuth.ResetCreditionals();
                    return new AuthorizationResult(LR.Get("The user has insufficient rights to work on the device"), true);
                }

                if (rememberUser)
                {
                    RememberAuthorizedUser(findedUser.Name, MainApp.CurrentApp.HasServerAuth ? String.Empty : password);
                }

                if (clientAuth != null && !MainApp.CurrentApp.HasServerAuth)
                {
                    // Without server authorization the client keeps only the password, with an
                    // empty login.
                    clientAuth.SetCredentials(@"", password, false, false);
                }

                var tsource = clientAuth.TokenSource;
                // The token source gets the user name only when its login is blank; the existing
                // access and refresh tokens are kept.
                if (String.IsNullOrEmpty(tsource.Login.Trim()))
                {
                    tsource.SetToken(findedUser.Name, tsource.GetToken(), tsource.GetRefreshToken());
                }

                return new AuthorizationResult(findedUser);
            }

            // A failed server result, including null, is passed on unchanged so
            // ProcessLoginInternal can decide on the device fallback.
            return result;
        }

        private static AuthorizationResult ProcessLoginInternal(
            string login, string password, bool rememberUser)
        {
            AuthorizationResult result = null;
            // The server is tried first when forced or configured, and a server success returns at
            // once. An unreachable server gives HasConnection false, so the device list is tried,
            // while a rejected password gives HasConnection true and is returned as it is. With
            // neither setting, result stays null and only the device path runs.
            if (IsForceAuth || MainApp.CurrentApp != null && MainApp.CurrentApp.HasServerAuth)
            {
                result = ProcessServerAuthorization(login, password, rememberUser);
                if (result != null && result.Success)
                {
                    return result;
                }
            }

            if (result == null || !result.HasConnection)
            {
                result = ProcessOnDeviceAuthorization(login, password, rememberUser);
                // After an offline device login under server authorization, the entered
                // credentials are handed to the client authorization for later server calls.
                if (result != null && result.Success && !MainApp.Online)
                {
                    if (MainApp.CurrentApp != null && MainApp.CurrentApp.HasServerAuth)
                    {
                        MainApp.GetOne().ClientAuth.SetCredentials(login, password);
                    }
                }
            }

            return result;
        }

        private static AuthorizationResult ProcessOnDeviceAuthorization(
            string login, string password, bool rememberUser)
        {

            DataExchanging.LoadAuthorization(true, true);
            User findedUser = GetUser(login, password);

            if (findedUser == null)
            {
                return new AuthorizationResult(LR.Get("Incorrect username or password"), true);
            }

            if (!CheckRightsClassicAuth(findedUser))
            {
                return new AuthorizationResult(LR.Get("The user has insufficient rights to work on the device"), true);
            }

            // In forced mode the session user is left unset, and TryForceAuthSecondLogin sets it
            // later. A barcode login (empty login) also stores an encrypted token in
            // MainApp.intRPhCr.
            if (!IsForceAuth)
            {
                FormStack.Session[@"currentUser"] = findedUser;

                if (string.IsNullOrEmpty(login))
                {
                    GenerateUserToken(password);
                }
            }

            #region Remember user if something
            if (rememberUser)
            {
                RememberAuthorizedUser(login, MainApp.CurrentApp.HasServerAuth ? String.Empty: password);
            }

            var clientAuth = MainApp.GetOne().ClientAuth;
            if (clientAuth != null && !MainApp.CurrentApp.HasServerAuth)
            {
                clientAuth.SetCredentials(@"", password, false, false);
            }
            #endregion

            return new AuthorizationResult(findedUser);
        }

        private static bool CheckRightsClassicAuth(User findedUser)
        {
            // Only members of a group whose role is User or Admin pass; a user without a group
            // fails.
            return  findedUser != null && findedUser.Group != null &&
                (findedUser.Group.Role == RoleUserGroup.User || findedUser.Group.Role == RoleUserGroup.Admin);
        }

        private static bool CheckRightsOAuth()
        {
            // An empty role from the client authorization is accepted; otherwise it must equal the
            // name of the User or Admin role exactly.
            string role = MainApp.GetOne().ClientAuth.GetRole();
            if (!String.IsNullOrEmpty(role))
            {
                return String.Equals(role, RoleUserGroup.User.ToString()) ||
                       String.Equals(role, RoleUserGroup.Admin.ToString());
            }
            return true;
        }

        public static bool TryAutomaticAuthorizationByTempUid()
        {
            if (FormStack.Session.Contains(@"__tempuid__"))
            {
                string tempuidLogin = @"__tempuid__";
                // The session holds the barcode under the temporary-id key. The key is removed
                // before logging in, so it is used once whether or not the login succeeds.
                string barcode = FormStack.Session[@"__tempuid__"] as string;

                FormStack.Session.Remove(@"__tempuid__");

                return ProcessLoginInternal(tempuidLogin, barcode, true).Success;
            }

            return false;
        }

        private static User GetUser(string login, string password)
        {
            if (string.IsNullOrEmpty(login))
            {
                return Authorization.FindUserByBarcode(password);
            }
            else
            {
                User ret = Authorization.Users.FindByName(login);

                // Hash of a single space, compared against stored password and barcode hashes
                // below.
                string defPwd = MD5.ComputeMD5HashFromString(@" ");
                string md5 = MD5.ComputeMD5HashFromString(password);

                if (ret != null)
                {
                    // Three ways to match, in order. First, the entered value equals the stored
                    // barcode hash while the stored password is empty, that same hash, or the
                    // single-space hash. Second, the password matches the MD5 hash or the
                    // MD5.Digest text. Third, password and barcode are both stored as the
                    // single-space hash and nothing was entered.
                    if (ret.Barcode == md5)
                    {
                        if (string.IsNullOrEmpty(ret.Password) || ret.Password == md5 || ret.Password == defPwd)
                            return ret;
                    }
                    if (ret.Password == md5 || ret.Password == MD5.Digest(password).ToString())
                        return ret;
                    if (ret.Password == defPwd && ret.Barcode == defPwd && string.IsNullOrEmpty(password))
                        return ret;
                }

                // This is an exact, case-sensitive comparison: the temporary id resolves to the
                // only user when the list holds exactly one.
                if (String.Equals(login, @"__tempuid__") && Authorization.Users.Count == 1)
                {
                    return Authorization.Users[0];
                }

                return null;
            }
        }

        private static AuthorizationResult AuthenticateByServer(string login, string password)
        {
            try
            {
                // Success stores the credentials for a later TryForceAuthSecondLogin and returns a
                // success without a user.
                if (TryConnect(login, password))
                {
                    ForceAuthPwd = password;
                    ForceAuthLogin = login;
                    return new AuthorizationResult((User)null);
                }

                return new AuthorizationResult(LR.Get("No connection"), false);
            }
            catch (WebException exc)
            {
                // No response at all counts as no connection, which lets ProcessLoginInternal fall
                // back to the device.
                if (exc.Status != WebExceptionStatus.Success && exc.Response == null)
                {
                    Log.Write(exc);
                    return new AuthorizationResult(LR.Get("No connection"), false);
                }

                var httpResponse = exc.Response as HttpWebResponse;
                // A rejection by the server (401 or 403) is reported with HasConnection true, so
                // no device fallback follows.
                if (httpResponse != null && (httpResponse.StatusCode == HttpStatusCode.Unauthorized ||
                    httpResponse.StatusCode == HttpStatusCode.Forbidden))
                {
                    return new AuthorizationResult(LR.Get("Incorrect username or password"), true);
                }

                // The rethrow leaves this method, because the general catch below does not handle
                // it, so other HTTP errors reach the caller.
                throw;
            }
            catch (ArgumentException exc)
            {
                Log.Write(exc);
                return new AuthorizationResult(LR.Get("No connection"), false);
            }
            catch (Exception exc)
            {
                Log.Write(exc);
                // Any other failure reports a connection, so the device fallback is skipped here
                // too.
                return new AuthorizationResult(LR.Get("Couldn't log in!"), true);
            }
        }

        private static bool TryConnect(string login, string pwd)
        {
            var clientAuth = MainApp.GetOne().ClientAuth;
            if (clientAuth != null)
            {
                // Credentials are set before the check and stay set even when it fails.
                clientAuth.SetCredentials(login, pwd);
            }

            return MainApp.DataStorageService.CheckConnection(ConnectionManager.StartupCheckConnectionTimeout);
        }

        public static AuthorizationResult ProcessLogin(string barcode, bool rememberUser)
        {
            if (String.IsNullOrEmpty(barcode))
            {
                return new AuthorizationResult(LR.Get("Empty Barcode"), true);
            }

            // Barcode login passes an empty login, which every later step treats as a barcode
            // lookup.
            return ProcessLoginInternal(String.Empty, barcode, rememberUser);
        }

        public static AuthorizationResult ProcessLogin(string login, string password, bool rememberUser)
        {
            if (String.IsNullOrEmpty(login))
            {
                return new AuthorizationResult(LR.Get("Empty user name"), true);
            }

            return ProcessLoginInternal(login, password, rememberUser);
        }

        /// <summary>
        /// Generates token encrypted with a key based on device ID and application ID
        /// </summary>
        /// <param name="code">User barcode</param>
        private static void GenerateUserToken(string code)
        {
            try
            {
                // The key is the device id followed by the application id; without a device id the
                // token is cleared instead.
                string initialIntro = CommonDevice.Current.GetDeviceId();
                if (string.IsNullOrEmpty(initialIntro))
                {
                    MainApp.intRPhCr = string.Empty;
                    return;
                }
                initialIntro += MainApp.CurrentApp.Id;
                MainApp.intRPhCr = Encryptor.EncryptString(code, initialIntro);
            }
            catch (Exception err)
            {
                MainApp.intRPhCr = string.Empty;
                Log.Write(@"GenerateUserToken", err, Log.LogType.Error);
            }
        }

        public static bool TryAutologin()
        {
            string encrypted = MainApp.Configuration.AppSettings[@"autologin"];
            if (!string.IsNullOrEmpty(encrypted))
            {
                try
                {
                    // The stored value is copied to MainApp.intRPhCr before decrypting, so it
                    // stays there even if decryption or the lookup fails. The salt is built the
                    // same way as in GenerateUserToken.
                    MainApp.intRPhCr = encrypted;
                    string Salt = CommonDevice.Current.GetDeviceId() + MainApp.CurrentApp.Id;
                    string decrypted = Encryptor.DecryptString(encrypted, Salt);
                    if (string.IsNullOrEmpty(decrypted))
                        return false;
                    User usr = Authorization.FindUserByBarcode(decrypted);
                    if (usr != null && usr.Group != null)
                    {
                        var role = usr.Group.Role;
                        if (role == RoleUserGroup.User || role == RoleUserGroup.Admin)
                        {
                            FormStack.Session[@"currentUser"] = usr;
                            return true;
                        }
                    }
                }
                catch (Exception err)
                {
                    Log.Write(@"autologin", err, Log.LogType.Error);
                }
            }
            return false;
        }

        private static void CleanForceAuthState()
        {
            IsForceAuth = false;
            ForceAuthPwd = string.Empty;
            ForceAuthLogin = string.Empty;
        }

        public static bool TryForceAuthSecondLogin()
        {
            bool result = false;
            // Forced-auth state is cleared after one attempt, whether or not the user was found
            // with enough rights.
            if (IsForceAuth && !string.IsNullOrEmpty(ForceAuthPwd))
            {
                User findedUser = GetUser(ForceAuthLogin, ForceAuthPwd);
                result = CheckRightsClassicAuth(findedUser);
                if (result)
                {
                    FormStack.Session[@"currentUser"] = findedUser;
                    GenerateUserToken(ForceAuthPwd);
                }

                CleanForceAuthState();
            }

            // The already-logged-in flag is one-shot: it makes this call succeed and is then reset
            // to false.
            if (FormStack.Session.Contains(@"alreadyLogined") && (bool)FormStack.Session[@"alreadyLogined"])
            {
                FormStack.Session[@"alreadyLogined"] = false;
                result = true;
            }
            return result;
        }

        public static AuthorizationResult ProcessLogin(string barcode)
        {
            return ProcessLogin(barcode, false);
        }

        public static AuthorizationResult ProcessLogin(string login, string password)
        {
            return ProcessLogin(login, password, false);
        }

        public static void RememberAuthorizedUser(string login, string password)
        {
        }
    }
}
