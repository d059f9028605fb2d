/*
 * Android activity that shows the privacy policy form full-screen and reports the user's choice to
 * its caller as an activity result. OnCreate builds the form and subscribes to its cancel and
 * accept events. Either handler removes both subscriptions, sets Canceled or Ok, and finishes the
 * activity.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using AndroidX.AppCompat.App;
using Alnotor.Droid.Ui.Controls;
using Alnotor.Warehouse.Compact;

namespace Alnotor
{
    /// <summary>
    /// The activity handles orientation and screen-size changes itself, so rotating the device does
    /// not recreate it or rebuild the form.
    /// </summary>
    [Activity(Theme = "@style/AppTheme.NoActionBar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PrivacyPolicyActivity : AppCompatActivity
    {
        private PrivacyPolicyForm Form;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Form = new PrivacyPolicyForm(this);
            Form.OnCancel += OnCancelPrivacyPolicy;
            Form.OnAccept += OnAcceptPrivacyPolicy;

            SetContentView(Form, new Android.Widget.RelativeLayout.LayoutParams(
                    Android.Widget.RelativeLayout.LayoutParams.MatchParent,
                    Android.Widget.RelativeLayout.LayoutParams.MatchParent));
        }

        private void OnCancelPrivacyPolicy(object sender, CompactForms.CancelEventArgs e)
        {
            Form.OnCancel -= OnCancelPrivacyPolicy;
            Form.OnAccept -= OnAcceptPrivacyPolicy;

            SetResult(Result.Canceled);
            Finish();
        }

        private void OnAcceptPrivacyPolicy(object sender, CompactForms.CancelEventArgs e)
        {
            Form.OnCancel -= OnCancelPrivacyPolicy;
            Form.OnAccept -= OnAcceptPrivacyPolicy;

            SetResult(Result.Ok);
            Finish();
        }
    }
}
