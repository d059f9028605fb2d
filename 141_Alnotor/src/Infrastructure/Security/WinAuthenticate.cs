using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

using Alnotor.Security;

namespace Alnotor.Infrastructure.Security
{
    /// <summary>
    /// Sign-in of a Windows account of this computer (written from the data server's AuthorizationRoleSource):
    /// LogonAdmin gives the role of an account of the local Administrators group whose password is right, else
    /// null. Where Windows accounts are not to be had (advapi32 is missing), nobody signs in this way.
    /// </summary>
    public class WinAuthenticate
    {
        private const int LOGON32_LOGON_NETWORK = 3;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        public string LogonAdmin(string login, string password)
        {
            IntPtr token;
            try
            {
                if (!LogonUser(login, ".", password, LOGON32_LOGON_NETWORK, LOGON32_PROVIDER_DEFAULT, out token))
                    return null;
            }
            catch (DllNotFoundException) { return null; }
            catch (EntryPointNotFoundException) { return null; }
            try
            {
                using (var identity = new WindowsIdentity(token))
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator) ? RoleUserGroup.Administrator.ToString() : null;
            }
            finally
            {
                CloseHandle(token);
            }
        }
    }
}
