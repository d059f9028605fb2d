using Android.Content;

namespace Alnotor
{
    /// <summary>
    /// Расширитель для поиска настроек логина
    /// </summary>
    public static class LoginInfoSharedPreferencesExtentions
    {
        /// <summary>
        /// Получить файл настроек по приложению
        /// </summary>
        public static ISharedPreferences GetLoginInfoSharedPreferences(this Context context, string appId)
        {
            // The file name is "LoginInfo_" plus appId, so each app id gets its own private
            // preferences file.
            return context.GetSharedPreferences("LoginInfo_" + appId, FileCreationMode.Private);
        }

        /// <summary>
        /// Очистить настройки логина
        /// </summary>
        public static void ClearLoginInfoSharedPreferences(this Context context, string appId)
        {
            // Apply commits asynchronously; the in-memory values are cleared at once, but the disk
            // write may finish later.
            context.GetLoginInfoSharedPreferences(appId).Edit().Clear().Apply();
        }

        /// <summary>
        /// Очистить настройки
        /// </summary>
        public static void ClearInfoSharedPreferences(this Context context, string prefName)
        {
            // The "LoginInfo_" prefix is added here as well, so prefName must be given without it.
            context.GetLoginInfoSharedPreferences(prefName).Edit().Clear().Apply();
        }
    }
}
