namespace Alnotor.Infrastructure
{
	using Microsoft.Win32;

	/// <summary>
	/// The security keys of a database's services (written from their callers ImpersonateServiceUser and
	/// AppInstancePrintServiceConfig): under the DBSecurity key, one subkey per database and service, whose Usr and
	/// Pwd values hold the account the service runs as, encrypted as ImpersonateServiceUser.EncryptCredit does.
	/// </summary>
	public partial class PlatformRegistry
	{
		public static string GetAppInstanceDataServiceSecurityRegistryPath(string appInstanceId)
		{
			return GetAppInstanceSecurityRegistryPath(appInstanceId, "DataService");
		}

		public static string GetAppInstancePrintServiceSecurityRegistryPath(string appInstanceId)
		{
			return GetAppInstanceSecurityRegistryPath(appInstanceId, "PrintService");
		}

		public static void SetImpersonatePrintService(ImpersonateServiceUser user, string appInstanceId)
		{
			string path = GetAppInstancePrintServiceSecurityRegistryPath(appInstanceId);
			Registry.SetValue(path, "Usr", ImpersonateServiceUser.EncryptCredit(user.User ?? ""), RegistryValueKind.Binary);
			Registry.SetValue(path, "Pwd", ImpersonateServiceUser.EncryptCredit(user.Password ?? ""), RegistryValueKind.Binary);
		}

		private static string GetAppInstanceSecurityRegistryPath(string appInstanceId, string service)
		{
			using (RegistryKey securityKey = GetDBSecurityRegistryKey())
				return securityKey.Name + "\\" + appInstanceId + "\\" + service;
		}
	}
}
