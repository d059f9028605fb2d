// Stand-in for the Alnotor personal-account (LK) sign-in client, which no part holds: the sign-in service is not
// rebuilt. Authorize finds no service and returns null (the page's "could not connect" path); the authorization
// file is the one a real sign-in would leave in the user's profile. Compiled into ZalvaVik.Desktop (153), with 141's LKAuthorizationFileMonitor, which watches the file.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Alnotor.Common.AppSettings
{
    public class CommonConfig
    {
        public string AuthorizationFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Alnotor", "LK"); }
        }
    }
}

namespace Alnotor.LK.Authorization
{
    public class AuthorizationOptions
    {
        public AuthorizationOptions(Alnotor.Common.AppSettings.CommonConfig config)
        {
        }
    }

    public class AuthorizationTables
    {
    }

    public class UserInfo
    {
        public string UserName { get; set; }
    }

    public class AuthorizationService
    {
        public AuthorizationService(AuthorizationOptions options)
        {
        }

        public Task<AuthorizationTables> Authorize()
        {
            return Task.FromResult<AuthorizationTables>(null);
        }

        public Task<UserInfo> GetUserInformation(AuthorizationTables tables)
        {
            return Task.FromResult<UserInfo>(null);
        }
    }
}

namespace Alnotor.LK
{
    public static class LKConnectionSettings
    {
        public static string AuthorizationFilePath
        {
            get { return Path.Combine(new Alnotor.Common.AppSettings.CommonConfig().AuthorizationFolder, "authorization.json"); }
        }

        public static bool AuthorizationFileExists()
        {
            return File.Exists(AuthorizationFilePath);
        }

        public static void SaveAlnotorUserInfoFile(Alnotor.LK.Authorization.UserInfo userInfo)
        {
        }
    }
}
