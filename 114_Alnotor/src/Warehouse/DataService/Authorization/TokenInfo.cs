using System;
using System.Collections.Generic;

using Alnotor.Security;

namespace Alnotor.Warehouse.DataService.Authorization
{
    // Written from their callers (AuthTokenSource, AuthorizationRoleSource, AuthenticationController): the tokens
    // kept in the authorization file and the token pair handed to a client.

    /// <summary>
    /// A user of the authorization file with the user's tokens.
    /// </summary>
    public class UserItem
    {
        public UserItem()
        {
            TokenList = new HashSet<TokenInfo>();
        }

        public string Name { get; set; }

        public HashSet<TokenInfo> TokenList { get; set; }
    }

    /// <summary>
    /// An access token with its refresh token, lifetime (seconds from CreationTime; int.MaxValue never ends), role
    /// and the device it was given to.
    /// </summary>
    public class TokenInfo
    {
        public TokenInfo()
        {
        }

        public TokenInfo(string token, RoleUserGroup role)
            : this(token, null, int.MaxValue, role, DateTime.Now)
        {
        }

        public TokenInfo(string token, string tokenRefresh, int expiresIn, RoleUserGroup role, DateTime creationTime)
        {
            Token = token;
            TokenRefresh = tokenRefresh;
            ExpiresIn = expiresIn;
            Role = role;
            CreationTime = creationTime;
        }

        public string Token { get; set; }
        public string TokenRefresh { get; set; }
        public int ExpiresIn { get; set; }
        public RoleUserGroup Role { get; set; }
        public DateTime CreationTime { get; set; }
        public string DeviceId { get; set; }

        public bool IsActual()
        {
            return ExpiresIn == int.MaxValue || CreationTime.AddSeconds(ExpiresIn) > DateTime.Now;
        }

        /// <summary>
        /// A token given to a device serves that device only.
        /// </summary>
        public bool IsActual(string ipAdress, string deviceId)
        {
            return IsActual() && (string.IsNullOrEmpty(DeviceId) || DeviceId == deviceId);
        }
    }

    /// <summary>
    /// The token pair a sign-in returns (the OAuth token response fields).
    /// </summary>
    public class TokenInfoCreated
    {
        public string Access_token { get; set; }
        public string Refresh_token { get; set; }
        public string Token_type { get; set; }
        public int Expires_in { get; set; }
        public DateTime CreationTime { get; set; }
    }
}
