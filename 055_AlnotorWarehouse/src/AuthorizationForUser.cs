/*
 * Builds one user's view of authorization: the current version, all groups, and a collection
 * holding only the user found by name.
 */
namespace Alnotor.Warehouse
{
	public class AuthorizationForUser
	{
		public AuthorizationForUser(string user)
		{
			Version = Authorization.Version;
			Groups = Authorization.Groups;

			UserCollection users = new UserCollection();
			users.Add(Authorization.Users.FindByName(user));
			Users = users;
		}

		public UserCollection Users { get; }

		public string Version { get; set; }

		public UserGroupCollection Groups { get; }
	}
}
