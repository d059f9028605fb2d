/*
 * Runs code under a configured Windows account and handles secrets kept as DPAPI-protected
 * registry values. Impersonator reads a user, an optional domain prefix and a password from a
 * ServiceWebConfigBase. Its constructor logs on with LogonUserA, duplicates the token and
 * impersonates it, and Dispose undoes that, so it is meant to wrap a using block. The static
 * helpers encrypt and decrypt secrets with machine scope, resolve a registry: reference to its
 * decrypted value, and build such references for the data and print services.
 */
using System;
using System.Text;
using System.Security.Principal;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Security;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// Impersonate
	/// </summary>
	public class ImpersonateServiceUser
	{
		string _user;
		string _password;

		/// <summary>
		/// Only stores the values; Impersonator does not use them and reads its credentials from
		/// the config instead.
		/// </summary>
		public ImpersonateServiceUser(string userName, string passw)
		{
			_user = userName;
			_password = passw;
		}

		public string User
		{
			get { return _user; }
			set { _user = value; }
		}

		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		public class Impersonator : IDisposable
		{
			// Declare signatures for Win32 LogonUser and CloseHandle APIs
			public const int LOGON32_LOGON_INTERACTIVE = 2;
			public const int LOGON32_PROVIDER_DEFAULT = 0;

			[DllImport("advapi32.dll")]
			public static extern int LogonUserA(String lpszUserName,
				String lpszDomain,
				String lpszPassword,
				int dwLogonType,
				int dwLogonProvider,
				ref IntPtr phToken);
			[DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
			public static extern int DuplicateToken(IntPtr hToken,
				int impersonationLevel,
				ref IntPtr hNewToken);
			[DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
			public static extern bool RevertToSelf();

			[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
			public static extern
			bool CloseHandle(IntPtr handle);

			/// <summary>
			/// Stays null unless impersonation succeeded, and Dispose checks for that.
			/// </summary>
			WindowsImpersonationContext impersonationContext;

			ServiceWebConfigBase _config;

			public Impersonator(ServiceWebConfigBase config)
			{
				_config = config;

				// The boolean result is not kept, so the caller is not told whether impersonation
				// happened.
				impersonateValidUser();
			}

			/// <summary>
			/// For impersonating the domain user
			/// </summary>
			/// <returns></returns>
			private bool impersonateValidUser()
			{
				string userName, domain, password;
				GetIdentityFromConfig(out userName, out domain, out password);
				// don't bother impersonating if we don't have an applicationUsername

				if (String.IsNullOrEmpty(userName))
				{
					// When there is no configured user, or impersonation is off in the config, the
					// thread identity is left as it is and success is reported.
					return true;
				}

				try
				{
					WindowsIdentity tempWindowsIdentity;
					IntPtr hToken = IntPtr.Zero;
					IntPtr hTokenDuplicate = IntPtr.Zero;
					// Any impersonation already on the thread is dropped first, so the logon runs
					// as the process account.
					if (RevertToSelf())
					{
						if (LogonUserA(userName, domain, password, LOGON32_LOGON_INTERACTIVE,
							LOGON32_PROVIDER_DEFAULT, ref hToken) != 0)
						{

							if (DuplicateToken(hToken, 2, ref hTokenDuplicate) != 0)
							{
								tempWindowsIdentity = new WindowsIdentity(hTokenDuplicate);
								impersonationContext = tempWindowsIdentity.Impersonate();
								if (impersonationContext != null)
								{
									// WindowsIdentity keeps its own duplicate of the token, so
									// both raw handles can be closed on success.
									CloseHandle(hToken);
									CloseHandle(hTokenDuplicate);
									return true;
								}
							}
						}
					}
					// Any failed step ends up here: whichever handles were obtained are closed and
					// false is returned.
					if (hToken != IntPtr.Zero)
						CloseHandle(hToken);
					if (hTokenDuplicate != IntPtr.Zero)
						CloseHandle(hTokenDuplicate);
					return false;
				}
				catch (Exception ex)
				{
					Log.Write(ex);
					return false;
				}
			}

			/// <summary>
			/// Get impersonation data
			/// </summary>
			/// <param name="userName">user name</param>
			/// <param name="domain">user domain</param>
			/// <param name="password">user password</param>
			private void GetIdentityFromConfig(out string userName, out string domain, out string password)
			{
				userName = null;
				domain = "";
				password = null;
				if (_config != null && _config.Impersonate)
				{
					userName = _config.ImpersonateUser;
					// Example: CORP\svc gives domain CORP and user svc. A name without a backslash
					// keeps the empty domain, and with three or more parts only the first two are
					// used.
					string[] parts = userName.Split(new[] { '\\' });
					if (parts.Length > 1)
					{
						userName = parts[1];
						domain = parts[0];
					}
					password = _config.ImpersonatePassword;
				}
			}

			/// <summary>
			/// Disposing
			/// </summary>
			public void Dispose()
			{
				try
				{
					if (impersonationContext != null)
					{
						// Undo restores the thread identity saved by Impersonate. Exceptions are
						// swallowed so that Dispose never throws.
						impersonationContext.Undo();
					}
				}
				catch { }
			}
		}

		/// <summary>
		/// Шифровка значения пароля
		/// </summary>
		/// <param name="credit"></param>
		/// <returns></returns>
		public static byte[] EncryptCredit(string credit)
		{
			// With machine scope, the bytes can be decrypted by any account on this computer but
			// not on another one. The text is encoded as UTF-16, matching DecryptCredit.
			return ProtectedData.Protect(
				Encoding.Unicode.GetBytes(credit), null, DataProtectionScope.LocalMachine);

		}

		/// <summary>
		/// Дешифровка значения пароля
		/// </summary>
		/// <param name="encryptedCredit"></param>
		/// <returns></returns>
		public static string DecryptCredit(byte[] encryptedCredit)
		{
			// Null or empty input gives an empty string instead of a decryption error.
			if (encryptedCredit == null)
				return "";

			if (encryptedCredit.Length == 0)
				return "";

			byte[] decrypted = ProtectedData.Unprotect(encryptedCredit, null, DataProtectionScope.LocalMachine);
			return Encoding.Unicode.GetString(decrypted);
		}

		/// <summary>
		/// Получить логин из строки "registry:*,*",ИЛИ просто логин
		/// </summary>
		/// <param name="credit"></param>
		/// <returns></returns>
		public static string GetCreditValue(string credit)
		{
			// Example: registry:HKLM\Software\X,Pwd gives regpath HKLM\Software\X and valuename
			// Pwd. The name may contain letters only, and text that does not match is returned
			// unchanged as a plain value.
			Match m = Regex.Match(credit, @"registry\:\s*(?<regpath>.+)\s*\,\s*(?<valuename>[A-Z]+)", RegexOptions.IgnoreCase);
			if (!m.Success)
				return credit;

			// Short hive names are expanded for Registry.GetValue. A missing key, a missing value
			// or a value that is not binary all end as an empty string.
			return DecryptCredit(
				Microsoft.Win32.Registry.GetValue(
				m.Groups["regpath"].Value.Replace("HKLM", "HKEY_LOCAL_MACHINE").Replace("HKCU", "HKEY_CURRENT_USER"), m.Groups["valuename"].Value, new byte[0]) as byte[]);
		}

		/// <summary>
		/// Получить строковое значение для строк подключения - DataService
		/// </summary>
		/// <param name="appInstanceId"></param>
		/// <returns></returns>
		public static string GetRegistryDataServiceLinkName(string appInstanceId)
		{
			// This is the reverse of GetCreditValue: the full hive name is shortened to HKLM, and
			// the Usr value name fits its letters-only pattern.
			return String.Format("registry:{0},Usr", PlatformRegistry.GetAppInstanceDataServiceSecurityRegistryPath(appInstanceId)).Replace("HKEY_LOCAL_MACHINE", "HKLM");
		}

		/// <summary>
		/// Получить строковое значение для строк подключения DataService
		/// </summary>
		/// <param name="appInstanceId"></param>
		/// <returns></returns>
		public static string GetRegistryDataServiceLinkPassword(string appInstanceId)
		{
			return String.Format("registry:{0},Pwd", PlatformRegistry.GetAppInstanceDataServiceSecurityRegistryPath(appInstanceId)).Replace("HKEY_LOCAL_MACHINE", "HKLM");
		}

		/// <summary>
		/// Получить строковое значение для строк подключения - PrintService
		/// </summary>
		/// <param name="appInstanceId"></param>
		/// <returns></returns>
		public static string GetRegistryPrintServiceLinkName(string appInstanceId)
		{
			// Same form as the data service link, built from the print service security registry
			// path.
			return String.Format("registry:{0},Usr", PlatformRegistry.GetAppInstancePrintServiceSecurityRegistryPath(appInstanceId)).Replace("HKEY_LOCAL_MACHINE", "HKLM");
		}

		/// <summary>
		/// Получить строковое значение для строк подключения - PrintService
		/// </summary>
		/// <param name="appInstanceId"></param>
		/// <returns></returns>
		public static string GetRegistryPrintServiceLinkPassword(string appInstanceId)
		{
			return String.Format("registry:{0},Pwd", PlatformRegistry.GetAppInstancePrintServiceSecurityRegistryPath(appInstanceId)).Replace("HKEY_LOCAL_MACHINE", "HKLM");
		}
	}

	/// <summary>
	/// Ошибки инфраструктуры
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class InfrastructureException : Exception
	{
		public InfrastructureException(string message)
			: base(message)
		{
		}

	}
}
