/*
 * Maps file paths to the roles allowed to download them, and a subclass fills _dic in SetRoles,
 * which Init calls. A path without its own entry takes the roles of its nearest listed parent
 * folder, then those of the empty-string key, and finally RoleUserGroup.Selector.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

using Alnotor.Security;

#endregion

namespace Alnotor.Warehouse.DataService.Authorization
{
    public abstract class MockFileAuthorizeSource : IFileAuthorizationSource
    {
        protected Dictionary<string, RoleUserGroup[]> _dic = new Dictionary<string, RoleUserGroup[]>();

        protected MockFileAuthorizeSource()
        {
            
        }

        protected abstract void SetRoles();

        public void Init()
        {
            SetRoles();
        }

        public RoleUserGroup[] GetRoles(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return null;
            fileName = fileName.Replace(@"\", "/");
            return CheckDir(fileName);
        }

        private RoleUserGroup[] CheckDir(string path)
        {
            // Example: "A/B/c.xml" is tried as "A/B/c.xml", then "A/B", "A" and "". Matching
            // ignores case, and backslashes in keys count as slashes.
            RoleUserGroup[] found = GetFromDict(path);
            if (found != null) return found;
            try
            {
                int indx = path.LastIndexOf("/");
                if (indx > 0) return CheckDir(path.Substring(0, indx));
                else if (path.Length > 0) return CheckDir(string.Empty);
                else return new RoleUserGroup[] { RoleUserGroup.Selector };
            }
            catch (Exception)
            {
                return new RoleUserGroup[] { RoleUserGroup.Selector };
            }
        }

        private RoleUserGroup[] GetFromDict(string name)
        {
            return _dic.FirstOrDefault(x => x.Key.Replace(@"\", "/").Equals(name, StringComparison.OrdinalIgnoreCase)).Value;
        }
    }
}
