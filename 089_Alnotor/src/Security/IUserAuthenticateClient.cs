using System;

namespace Alnotor.Security
{
	/// <summary>
	/// Роль пользователя.
	/// </summary>
	public enum RoleUserGroup : int
	{
		/// <summary>
		/// Values are stored or sent as ints, so the numbers must stay fixed.
		/// </summary>
		MobileDeviceUser = 0,

		Internal = 1,

		Administrator = 2,

		User = 3,

		// Roles 115's user extension and StorageConnector's database sign-in ask for; no part gives their numbers.
		Observer = 4,

		DatabaseManager = 5,
	};

	public interface IUserAuthenticateClient
	{
		IClientAuthenticate ClientAuth { get; set; }
		/// <summary>
		/// Returns a string; savePermanently picks whether credentials are kept past the session.
		/// </summary>
		string Authenticate(string login, string password, string authMethodName, object[] authMethodArgs, Boolean savePermanently);
	}
}
