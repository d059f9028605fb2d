using Android.App;
using Android.Content;
using Android.OS;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact.Preferences
{
    /// <summary>
    /// The client's settings screen (in no part; written from its callers, the drivers' ShowSettings, which start their
    /// vendor's settings screen from it): TheActivity is the one shown, and the result of a screen it started comes back
    /// through OnActivityResultEvent.
    /// </summary>
    public class AppPreferencesActivity : Activity
    {
        public static AppPreferencesActivity TheActivity { get; private set; }

        public event ActivityResultEventHandler OnActivityResultEvent;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            TheActivity = this;
        }

        protected override void OnDestroy()
        {
            TheActivity = null;
            base.OnDestroy();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            OnActivityResultEvent?.Invoke(this, new ActivityResultEventArgs(requestCode, resultCode, data));
        }
    }
}
