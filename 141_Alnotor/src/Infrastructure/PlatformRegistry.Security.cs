namespace Alnotor.Infrastructure
{
	using Microsoft.Win32;

	/// <summary>
	/// The security keys of a database's services (written from their callers ImpersonateServiceUser,
	/// AppInstancePrintServiceConfig and AppInstanceDataServiceConfig): under the DBSecurity key, one subkey per
	/// database and service, whose Usr and Pwd values hold the account the service runs as, encrypted as
	/// ImpersonateServiceUser.EncryptCredit does.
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

		public static void SetImpersonateDataService(ImpersonateServiceUser user, string appInstanceId)
		{
			SetImpersonate(user, GetAppInstanceDataServiceSecurityRegistryPath(appInstanceId));
		}

		public static void SetImpersonatePrintService(ImpersonateServiceUser user, string appInstanceId)
		{
			SetImpersonate(user, GetAppInstancePrintServiceSecurityRegistryPath(appInstanceId));
		}

		private static void SetImpersonate(ImpersonateServiceUser user, string path)
		{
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
