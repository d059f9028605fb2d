using System;
using System.Linq;

using Alnotor.Security;

namespace Alnotor.Warehouse.DataService.Authorization
{
    /// <summary>
    /// The file download permissions HttpModuleAuthentication uses (written from its call): every role may
    /// download every file; the root entry ends MockFileAuthorizeSource's walk up the folders.
    /// </summary>
    public class MockFileAuthSourceHttpUnit : MockFileAuthorizeSource
    {
        protected override void SetRoles()
        {
            _dic[string.Empty] = Enum.GetValues(typeof(RoleUserGroup)).Cast<RoleUserGroup>().ToArray();
        }
    }
}
