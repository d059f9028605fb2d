using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Views;

namespace Alnotor.Barcoding.Preference
{
    public class BarcodePreferenceActivity
    {
        /// <summary>
        /// Exported so another app can open it by this intent action.
        /// </summary>
        [Activity(Label = "SettingsActivity", Exported = true, MainLauncher = false)]
        [IntentFilter(new[] { "com.alnotor.SCANNER_SHOW_PREFERENCE_FORM" })]
        public class SettingsActivity :
            AndroidX.AppCompat.App.AppCompatActivity,
#pragma warning disable CS0618 // Type or member is obsolete
            AndroidX.Preference.PreferenceFragmentCompat.IOnPreferenceStartScreenCallback
#pragma warning restore CS0618 // Type or member is obsolete
        {
            /// <summary>
            /// неменяем без реализации на стороне маркета
            /// </summary>
            public class SettingsReceiver : BroadcastReceiver
            {
                /// <summary>
                /// Relays the settings as a broadcast; the static field is never assigned here.
                /// </summary>
                public override void OnReceive(Context context, Intent intent)
                {
                    //это алгоритм взят из IPreferenceDataStore, но  приходится транслировать в Broadcast 
                    set.SendSettingsCorrent(context);
                }
            }


#pragma warning disable CS0618 // Type or member is obsolete
            // Returning true consumes nested screen navigation, keeping a single settings screen.
            public bool OnPreferenceStartScreen(AndroidX.Preference.PreferenceFragmentCompat caller, AndroidX.Preference.PreferenceScreen pref)
#pragma warning restore CS0618 // Type or member is obsolete
            {
                return true;
            }


            // Shared by all instances and the receiver.
            static SettingsService set;


            //Сейчас весь код вынесен в фрагмент Compat
            //до тех пор - пока в фрагментах не будут работать рабочие методы из работающих версий
            //поэтому навигация фрагментов отполку закрыта - пока у нас экран настроек 
            //всегда один
           

            bool OnNavigationItemSelected(IMenuItem item)
            {
                // Any non-null item counts as handled.
                if (item == null)
                    return false;
                return true;
            }

            public override bool DispatchKeyEvent(KeyEvent e)
            {
                if (e.Action == KeyEventActions.Down)
                {
                    // Back and Escape both close immediately on key down, before the base gets the
                    // event.
                    if (e.KeyCode == Keycode.Back || e.KeyCode == Keycode.Escape)
                    {
                        Finish();
                        // Consumed so the key-up is not handled again.
                        return (true);
                    }
                }
                return base.DispatchKeyEvent(e);
            }

            public override bool OnOptionsItemSelected(IMenuItem item)
            {
                //wrong works in GoBack in compat navigation system
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    // Closes the screen; the base call still runs afterwards.
                    Finish();
                }

                return base.OnOptionsItemSelected(item);
            }

            protected override void OnResume()
            {
                base.OnResume();
            }

            protected override void OnPause()
            {
                base.OnPause();
            }

            protected override void OnSaveInstanceState(Bundle outState)
            {
                base.OnSaveInstanceState(outState);
            }

        }
    }
}
