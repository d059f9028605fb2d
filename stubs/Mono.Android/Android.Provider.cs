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
        // The system table: what the app puts in it (a device's own settings are not here; an unset one reads 0).
        public static class System
        {
            static readonly global::System.Collections.Generic.Dictionary<string, int> values = new global::System.Collections.Generic.Dictionary<string, int>();
            public static int GetInt(ContentResolver cr, string name) { lock (values) return values.TryGetValue(name, out var v) ? v : 0; }
            public static int GetInt(ContentResolver cr, string name, int def) { lock (values) return values.TryGetValue(name, out var v) ? v : def; }
            public static bool PutInt(ContentResolver cr, string name, int value) { lock (values) values[name] = value; return true; }
        }
        public const string ActionManageAppAllFilesAccessPermission = "android.settings.MANAGE_APP_ALL_FILES_ACCESS_PERMISSION";
        public const string ActionManageAllFilesAccessPermission = "android.settings.MANAGE_ALL_FILES_ACCESS_PERMISSION";
    }
}
