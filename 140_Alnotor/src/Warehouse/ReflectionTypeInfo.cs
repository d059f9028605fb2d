/*
 * Records a type name, its type aliases and a map from member aliases to member names. Type
 * aliases are kept in a plain list, so duplicates are allowed and removal drops only the first
 * match. Member aliases are dictionary keys, so each alias points to exactly one member.
 */
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse
{
	public  class ReflectionTypeInfo
	{
		Dictionary<string, ReflectionMemberInfo> _memberAliasToMemberInfo = new Dictionary<string, ReflectionMemberInfo>();
		List<string> _typeAliases = new List<string>();

        public ReflectionTypeInfo()
        {

        }

        public string TypeName { get; set; }

        public IEnumerable<string> TypeAliases
        {
            get { return _typeAliases; }
        }

        public void AddTypeAlias(string typeAlias)
        {
            _typeAliases.Add(typeAlias);
        }

        public void AddTypeAliases(string[] typeAliases)
        {
            _typeAliases.AddRange(typeAliases);
        }

        public bool ContainsTypeAlias(string typeAlias)
        {
            return _typeAliases.Contains(typeAlias);
        }

        public void RemoveTypeAlias(string typeAlias)
        {
            _typeAliases.Remove(typeAlias);
        }

        public IEnumerable<ReflectionMemberInfo> MembersAliases
        {
            get { return _memberAliasToMemberInfo.Values; }
        }

        /// <summary>
        /// Returns null for an unknown alias instead of throwing, but a null alias still throws
        /// from the dictionary.
        /// </summary>
        public ReflectionMemberInfo GetMemberInfo(string alias)
        {
            ReflectionMemberInfo result=null;
            if( _memberAliasToMemberInfo.TryGetValue(alias, out result) )
            {
                return result;
            }
            return null;
        }

        public void AddMemberAlias(string name, string alias)
        {
            // Assigning by key replaces any earlier member for the same alias rather than throwing
            // as Add would.
            _memberAliasToMemberInfo[alias] = new ReflectionMemberInfo()
            {
                Name = name, 
                Alias = alias
            };
        }

        public bool ContainsMemberAlias(string alias)
        {
            return _memberAliasToMemberInfo.ContainsKey(alias);
        }

        public void RemoveMemberAlias(string alias)
        {
            _memberAliasToMemberInfo.Remove(alias);
        }
    }
}
