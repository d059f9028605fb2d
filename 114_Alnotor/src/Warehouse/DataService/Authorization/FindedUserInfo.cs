/*
 * Result of a token lookup: the owner's name, the matched TokenInfo, and a role that
 * AuthTokenSource copies from that token's Role.
 */
#region

using Alnotor.Security;

#endregion

namespace Alnotor.Warehouse.DataService.Authorization
{
    public class FindedUserInfo
    {
        public FindedUserInfo(string name, TokenInfo token, RoleUserGroup role)
        {
            Name = name;
            Token = token;
            Role = role;
        }

        public string Name { get; private set; }
        public TokenInfo Token { get; private set; }
        public RoleUserGroup Role { get;  private set; }
    }
}
