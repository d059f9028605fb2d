// Stand-in for Android.Provider.Settings of Mono.Android (Xamarin/.NET for Android): the system settings tables.
// No device setting is set here, so a read gives the default the caller passes (a string: null).
using Android.Content;

namespace Android.Provider
{
    public static class Settings
    {
        public static class Global
        {
            public static int GetInt(ContentResolver cr, string name, int def) => def;
            public static string GetString(ContentResolver resolver, string name) => null;
        }
        public const string ActionManageAppAllFilesAccessPermission = "android.settings.MANAGE_APP_ALL_FILES_ACCESS_PERMISSION";
        public const string ActionManageAllFilesAccessPermission = "android.settings.MANAGE_ALL_FILES_ACCESS_PERMISSION";
    }
}
