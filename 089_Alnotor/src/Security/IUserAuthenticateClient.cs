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

		// Roles the data server's [AuthorizationPermit] attributes (114) and its predefined principals name; no part
		// gives their numbers. A principal passes a method when its role's name is one the method permits.
		Manager = 6,
		Operator = 7,
		Mobile = 8,
		Admins = 9,
		Supervisors = 10,
		DataExchange = 11,
		WarehouseSupport = 12,
		WarehouseWorker = 13,
		LoginOnly = 14,
		Logon = 15,
		Read = 16,
		Administration = 17,
		Service = 18,
		Guest = 19,
		Administrators = 20,
		Workers = 21,
		Selector = 22,
		Users = 23,
		AdministratorGroup = 24,
		Login = 25,
		ContentManager = 26,
		System = 27,
		Admin = 28,
		// The role the handheld client's document list lets see every warehouse's documents (140's DocumentStorage).
		Supervisor = 29,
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
