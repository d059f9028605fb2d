/*
 * Decides whether a scan plays a beep and vibrates, reading both choices from the default shared
 * preferences, and also acts as a MediaPlayer completion and error listener. The constructor reads
 * the preferences once and updatePrefs rereads them. playBeepSoundAndVibrate calls
 * AudioPlayer.PlayBarcode with the vibrate choice, but only when beeping is on.
 */
using System;
using Android.Content;
using Android.Media;
using Android.Preferences;
using Android.Runtime;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Alps
{
    public class ServiceBeepManagerEx : Java.Lang.Object, MediaPlayer.IOnCompletionListener, MediaPlayer.IOnErrorListener, Java.IO.ICloseable
    {
        public string KEY_VIBRATE = "preferences_vibrate";

        public static string KEY_PLAY_BEEP = "preferences_play_beep";

        /// <summary>
        /// The lock object is static, so every instance shares it, and a preference reload never
        /// overlaps a play call in another instance.
        /// </summary>
        private static object lockobject = new Object();

        private Context activity;

        private bool playBeep;

        private bool vibrate;


        public ServiceBeepManagerEx(Context activity)
        {
            this.activity = activity;
            this.updatePrefs();
        }


        public void updatePrefs()
        {
            lock (lockobject)
            {
                ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(activity);
                playBeep = shouldBeep(prefs, activity);
                // When a preference is unset, beeping defaults to on and vibration defaults to
                // off.
                vibrate = prefs.GetBoolean("preferences_vibrate", false);
            }
        }

        public void playBeepSoundAndVibrate()
        {
            lock (lockobject)
            {
                if (playBeep)
                {
                    AudioPlayer.PlayBarcode(vibrate);
                }
            }
        }

        static bool shouldBeep(ISharedPreferences prefs, Context activity)
        {
            return prefs.GetBoolean(KEY_PLAY_BEEP, true);
        }

        #region Implementation of IOnCompletionListener

        public void OnCompletion(MediaPlayer mp)
        {
            // When the beep has finished playing, rewind to queue up another one.
            mp.SeekTo(0);
        }

        #endregion

        #region Implementation of IOnErrorListener

        public bool OnError(MediaPlayer mp, [GeneratedEnum] MediaError what, int extra)
        {
            // Any error other than ServerDied releases the player and rereads the preferences.
            // Returning true tells MediaPlayer that the error was handled.
            if (what != MediaError.ServerDied)
            {
                mp.Release();
                updatePrefs();
            }
            return true;
        }

        public void Close()
        {
        }

        #endregion
    }
}
