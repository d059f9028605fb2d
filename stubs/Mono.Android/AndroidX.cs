// Stand-in for the AndroidX.AppCompat and AndroidX.Core bindings (Xamarin.AndroidX.* packages, which build only
// for Android): AppCompatActivity, the AppCompat AlertDialog and ActivityCompat. No Android runtime runs here:
// dialogs are not shown and permission requests are not made.
using System;
using Android.App;
using Android.Content;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Activity
    {
        // for the Android forms' launcher: the toolbar taken as the action bar gives a support action bar
        public ActionBar SupportActionBar { get; private set; }
        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) { SupportActionBar = toolbar == null ? null : new ActionBar(); }
        public void SetSupportProgressBarIndeterminateVisibility(bool visible) { }
    }

    public class AlertDialog : Android.App.Dialog
    {
        public AlertDialog() { }
        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }
        protected AlertDialog(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler) { }
        protected AlertDialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener) { }
        // The buttons are not shown: a click is the listener's own OnClick, or (for 154's Android message box)
        // a click of the button GetButton gives (positive -1, negative -2, neutral -3), which tells the listener and
        // dismisses the dialog, as Android's does. Its message is not shown either.
        readonly System.Collections.Generic.Dictionary<int, Android.Widget.Button> buttons = new System.Collections.Generic.Dictionary<int, Android.Widget.Button>();
        public void SetButton(int whichButton, string text, IDialogInterfaceOnClickListener listener)
        {
            var button = new Android.Widget.Button(Context) { Text = text };
            button.Click += (sender, e) =>
            {
                listener?.OnClick(this, whichButton);
                Dismiss();
            };
            buttons[whichButton] = button;
        }
        public Android.Widget.Button GetButton(int whichButton) => buttons.TryGetValue(whichButton, out var button) ? button : null;
        public void SetMessage(string message) { }
        public void SetView(Android.Views.View view) { }

        public T FindViewById<T>(int id) where T : Android.Views.View => null;

        public class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }
            public Builder SetTitle(string title) => this;
            public Builder SetMessage(string message) => this;
            public Builder SetMessage(Java.Lang.ICharSequence message) => this;
            public Builder SetIcon(int iconId) => this;
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => this;
            public AlertDialog Create() => new AlertDialog();
            public Builder SetCancelable(bool cancelable) => this;
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => this;
        }
    }
}

namespace AndroidX.Core.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context, string channelId) { }
            public Builder SetContentTitle(string title) => this;
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetContentText(string text) => this;
            public Builder SetPriority(int pri) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetContentIntent(PendingIntent intent) => this;
            public Notification Build() => new Notification();
        }
    }

    // Posts nothing: no notification shade here.
    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        NotificationManagerCompat() { }

        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();
        public void Notify(int id, Notification notification) { }
    }

    public class ActivityCompat : Java.Lang.Object
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) { }
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;
    }
}

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => context.GetDrawable(id);
    }
}

namespace Android.Support.V4.Content
{
    /// <summary>The older support library's ContextCompat (154's two- and four-state switches call it).</summary>
    public class ContextCompat : Java.Lang.Object
    {
        public static Android.Graphics.Drawables.Drawable GetDrawable(Android.Content.Context context, int id) => context.GetDrawable(id);
    }
}
