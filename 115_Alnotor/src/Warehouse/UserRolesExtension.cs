/*
 * Collects the users whose group role is in goodRoles, finding each user's group by GroupId; a
 * user whose group is not found counts as Observer. The HashSet keeps a user once even when
 * goodRoles repeats a role, and the result follows HashSet enumeration order rather than the order
 * of Users.
 */
using System;
using System.Collections.Generic;
using Alnotor.DataCollection;
using Alnotor.Warehouse;
using Alnotor.Reflect;
using Alnotor.Security;
namespace Alnotor.Warehouse
{
	internal static class UserRolesExtension
	{
		public static UserCollection GetUsersOfType(this Environment environment, RoleUserGroup[] goodRoles)
		{
			var users = new UserCollection();
			var ids = new HashSet<User>();
			foreach (User u in environment.Users)
			{
				foreach (var gr in goodRoles)
				{
					var role = RoleUserGroup.Observer;
					var group = environment.Groups.FindByName(u.GroupId);
					if (group != null)
						role = group.Role;
					if (role == gr)
					{
						ids.Add(u);
					}
				}
			}
			foreach (var id in ids)
				users.Add(id);
			return users;
		}
	}
}
