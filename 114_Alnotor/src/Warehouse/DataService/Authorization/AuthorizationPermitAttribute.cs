/*
 * Grants one role access to the marked method. AllowMultiple lets several roles be listed, and
 * AuthorizationController permits the call when the principal is in any of them. The enum
 * constructor stores the enum's name, the same form the file check compares.
 */
#region

using System;

using Alnotor.Security;

#endregion

namespace Alnotor.Warehouse.DataService.Authorization
{
    // Атрибут метода, определяющий ограниечения доступа к нему
    // Переч роль, имеющих доступ

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class AuthorizationPermitAttribute : Attribute
    {
        public AuthorizationPermitAttribute(string roleName)
        {
            Role = roleName;
        }

        public AuthorizationPermitAttribute(RoleUserGroup role)
        {
            Role = role.ToString();
        }

        public string Role { get; private set; }
    }
}
