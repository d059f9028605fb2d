/*
 * Authenticates a name and password against the connectors that are authenticators, enabled and
 * initialized, and maps a successful result onto a local User. The public entry point first checks
 * that at least one such connector exists, then asks each in turn and accepts only a successful
 * reply with the Administrator role. A login not yet in user storage becomes a new user, placed in
 * a matching, administrator or newly created group and given every warehouse. Failures are logged
 * and surface as a null user rather than an exception.
 */
using Alnotor.Connectivity;
using Alnotor.Security;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Alnotor.Warehouse.DataService.Authorization
{
    public class ConnectorUserValidator
    {
        /// <summary>
        /// Create a new instance of <see cref="ConnectorUserValidator"/>.
        /// </summary>
        /// <param name="userStorage">User storage that contains users from the web interface.</param>
        public ConnectorUserValidator(IUserStorage userStorage)
        {
            UserStorage = userStorage;
        }

        private IUserStorage UserStorage { get; set; }

        /// <summary>
        /// Returns true as soon as one connector qualifies. The connector list is copied with
        /// ToArray before looping; a null connectivity manager makes the property access throw,
        /// which is caught, logged at Info level and reported as false.
        /// </summary>
        private bool IsConnectorAuthenticationPossible()
        {
            try
            {
                foreach (var connector in ConnectivityManagement.ConnectivityManager.Connectors.ToArray())
                {
                    if (connector is IConnectorAuthenticator && connector.Enabled && connector.Initialized)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Info);
                return false;
            }
        }

        /// <summary>
        /// Try to authenticate user by external service.
        /// </summary>
        /// <param name="name">Name of the user.</param>
        /// <param name="pass">Password of the user.</param>
        /// <returns>The authenticated user, or null if authentication failed.</returns>
        public async Task<User> AuthenticateAtConnectorIfPossible(string name, string pass)
        {
            try
            {
                // A null or empty name is rejected before any connector is contacted.
                if (string.IsNullOrEmpty(name))
                {
                    return null;
                }

                if (IsConnectorAuthenticationPossible())
                {
                    try
                    {
                        // Yields null when no connector accepted the login.
                        return await ValidateByExternalService(name, pass);
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex, Log.LogType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged at Info level and the method falls through to return
                // null.
                Log.Write(ex, Log.LogType.Info);
            }

            return null;
        }

        private async Task<User> ValidateByExternalService(string login, string password)
        {
            try
            {
                // The application instance id is passed along so connectors can check the user for
                // this instance.
                var info = await ValidateInConnectors(login, password, DataStorage.AppInstance.Id);
                if (info.Success)
                {
                    // The login itself serves as the user id.
                    var user = UserStorage.Users.FindById(login);
                    if (user == null)
                    {
                        user = CreateAdminUser(login, password, info.GroupId);
                        UserStorage.Users.Add(user);
                    }
                    else
                    {
                        // An existing user whose stored hash differs from the MD5 hash of the
                        // given password (null treated as empty) is passed to UpdateUser, and the
                        // returned object replaces it; a user with no stored password is returned
                        // unchanged.
                        if (!string.IsNullOrEmpty(user.Password) && !user.Password.Equals(MD5.CreatePassword(password ?? string.Empty)))
                        {
                            user = UserStorage.Users.UpdateUser(user);
                        }
                    }

                    return user;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }

            return null;
        }


        private async Task<LoginInfo> ValidateInConnectors(string login, string password, string instance)
        {
            // Without a connectivity manager nothing can be checked, so a plain failure is
            // returned.
            if (ConnectivityManagement.ConnectivityManager == null)
            {
                return new LoginInfo() { Login = login, Success = false };
            }

            // Remembers whether any connector reported a lost connection, so the final failure can
            // carry that to the caller.
            bool noConnection = false;
            foreach (var connector in ConnectivityManagement.ConnectivityManager.Connectors.ToArray())
            {
                if (connector is IConnectorAuthenticator authenticator && connector.Enabled && connector.Initialized)
                {
                    var info = await authenticator.CheckUser(login, password, instance);
                    if (!info.Success)
                    {
                        if (info.Exception != null)
                        {
                            Log.Write(string.Format("Can't check user with name '{0}'.", login), info.Exception, Log.LogType.Info);
                        }

                        if (info.NoConnection)
                        {
                            Log.Write(string.Format("Can't check user with name '{0}'.", login), info.Exception, Log.LogType.Info);
                            noConnection = true;
                        }

                        // A failing connector does not end the search; the next one is asked.
                        continue;
                    }
                    // A successful reply with any other role is ignored and the loop moves on, so
                    // the first connector returning an administrator wins.
                    if (info.Role == "Administrator")
                    {
                        Log.Write(string.Format("User with name '{0}' passes connector validation. Connector id = {1}", login, connector.Id), Log.LogType.Info);
                        return info;
                    }
                }
            }

            // NoConnection is true here if at least one connector reported a lost connection, even
            // when others simply rejected the login.
            return new LoginInfo() { Login = login, Success = false, NoConnection = noConnection };
        }

        private User CreateAdminUser(string login, string password, string groupId)
        {
            var groups = Alnotor.Warehouse.Authorization.Groups;
            // The group is chosen in order: the id from the connector, else the first
            // Administrators group, else a new one; for example an unknown id "g7" with no
            // Administrators group leads to creating externalAdmins.
            var group = groups.FirstOrDefault(x => x.Id == groupId);
            if (group == null)
            {
                group = groups.FirstOrDefault(x => x.Role == RoleUserGroup.Administrators);
            }

            if (group == null)
            {
                group = new UserGroup
                {
                    Id = "externalAdmins",
                    Name = "ExternalAdmins",
                    Role = RoleUserGroup.Administrators,
                    ServerSideInventory = false,
                    OnFinishHandlerName = LR.Get("When the user shuts down"),
                    OnStartHandlerName = LR.Get("When the user starts working"),
                    BatchMode = false,
                    AutorunDocumentTypeName = string.Empty
                };

                // The new group gets the distinct union of all worker groups' document types, so
                // {Receipt, Issue} and {Issue} give {Receipt, Issue}. Adding it to the shared
                // group list lets later calls find it through the Administrators fallback.
                group.DocumentTypeNames.AddRange(groups.Where(x => x.Role == RoleUserGroup.Workers).SelectMany(x => x.DocumentTypeNames).Distinct());
                Alnotor.Warehouse.Authorization.Groups.Add(group);
            }

            // A null or empty password is hashed as the empty string.
            password = MD5.CreatePassword(string.IsNullOrEmpty(password) ? string.Empty : password);

            var user = new User()
            {
                Id = login,
                Name = login,
                Password = password,
                Description = string.Empty,
                Barcode = string.Empty,
                GroupId = group.Id,
                GroupName = group.Name
            };

            // The new user gets access to every warehouse in the current environment.
            user.WarehouseIds.AddRange(Environment.Instance.Warehouses.Select(warehouse => warehouse.Id));

            return user;
        }
    }
}
