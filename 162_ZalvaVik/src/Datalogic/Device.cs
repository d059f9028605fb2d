using Android.Content;

namespace ZalvaVik.Datalogic
{
    /// <summary>
    /// The Skorpio 4 terminal as the plug-in describes it to the host: a keypad terminal (arrows, numeric keys, no full
    /// keyboard), whose scanner settings are Android's settings screen, offered where the device has one.
    /// </summary>
    public static class Device
    {
        public static bool HasArrows => true;
        public static bool HasKeyboard => false;
        public static bool HasNumericKeyboard => true;

        public static Intent SettingsIntent => new Intent("android.settings.SETTINGS").AddFlags(ActivityFlags.NewTask);

        public static bool ValidateSettings(Context context) => context.PackageManager.ResolveActivity(SettingsIntent, 0) != null;
    }
}
