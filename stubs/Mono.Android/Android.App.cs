// Stand-in for Android.App of Mono.Android (Xamarin/.NET for Android): Activity, Service and notifications.
// No Android runtime runs here: an activity is never started by the system, and the calls below do nothing.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public bool Exported { get; set; }
        public bool MainLauncher { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { }
        public int Priority { get; set; }
    }

    public class Application : Context
    {
        /// <summary>The application's context; one for the process here.</summary>
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public string Title { get; set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnDestroy() { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public void SetVisible(bool visible) { }
        // Every call here is on the one (UI) thread, where Android runs the action at once.
        public void RunOnUiThread(Action action) { action(); }
        public virtual void Finish() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual bool DispatchKeyEvent(Android.Views.KeyEvent e) => false;
        public virtual bool OnOptionsItemSelected(Android.Views.IMenuItem item) => false;
        /// <summary>No activity is started here, so none reports a result.</summary>
        public virtual void StartActivityForResult(Intent intent, int requestCode) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public Android.Views.Window Window { get; } = new Android.Views.Window();
        // for the Android forms' launcher
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual Android.Views.View CurrentFocus => null;
        public void SetTaskDescription(ActivityManager.TaskDescription taskDescription) { }
        public Application Application => (Application)Application.Context;
        public void OpenOptionsMenu() { }
        public virtual bool OnCreateOptionsMenu(Android.Views.IMenu menu) => true;
        // No view is drawn here.
        public void SetContentView(Android.Views.View view) { }
    }

    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public abstract class Service : Context
    {
        protected Service() { }

        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract IBinder OnBind(Intent intent);
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
        public virtual bool OnUnbind(Intent intent) => false;
        public virtual void OnRebind(Intent intent) { }
        public void StartForeground(int id, Notification notification) { }
        public void StartForeground(int id, Notification notification, ForegroundService foregroundServiceType) { }
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public void StopSelf() { }
    }

    public enum StartCommandResult
    {
        NotSticky = 2,
        Sticky = 1,
    }

    [Flags]
    public enum StartCommandFlags
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Permission { get; set; }
    }

    public sealed class Notification : Java.Lang.Object
    {
        public const string CategoryService = "service";

        public class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }
            public Builder(Context context, string channelId) { }
            public Builder SetOngoing(bool ongoing) => this;
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetContentTitle(string title) => this;
            public Builder SetContentText(string text) => this;
            public Builder SetCategory(string category) => this;
            public Notification Build() => new Notification();
        }
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 134217728 }

    // The system is not asked: the intent is only wrapped.
    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent() { }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }

    public class Dialog : Java.Lang.Object, Android.Content.IDialogInterface
    {
        // Nothing is shown here: Show only marks the dialog showing, and dismissing a showing dialog stops it (OnStop),
        // as Android does.
        public Dialog() { }
        public Dialog(Context context) { Context = context; }
        public Dialog(Context context, int themeResId) { Context = context; }
        public Context Context { get; }
        protected Dialog(Context context, bool cancelable, EventHandler cancelHandler) { }
        protected Dialog(Context context, bool cancelable, Android.Content.IDialogInterfaceOnCancelListener cancelListener) { }
        public bool IsShowing { get; private set; }
        // for 154's message box keys: the focused view of the dialog's window (none is laid out here)
        public Android.Views.View CurrentFocus { get; set; }
        public virtual void Show()
        {
            IsShowing = true;
            lock (showing)
            {
                showing.Remove(this);
                showing.Add(this);
            }
        }
        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            lock (showing)
                showing.Remove(this);
            OnStop();
        }
        public void Cancel()
        {
            if (IsShowing)
            {
                cancelListener?.OnCancel(this);
                CancelEvent?.Invoke(this, EventArgs.Empty);
            }
            Dismiss();
        }
        protected virtual void OnStop() { }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnDetachedFromWindow() { }
        public void SetCancelable(bool flag) { cancelable = flag; }
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public virtual void SetTitle(string title) { }
        public Android.Views.Window Window { get; } = new Android.Views.Window();
        public void AddContentView(Android.Views.View view, Android.Views.ViewGroup.LayoutParams @params) { }
        // for 154's progress dialog: no window feature or layout is shown here; the dialog in front
        // (the last one shown that still shows) takes the device's keys: its key listener first, then Back cancels it
        // if it is cancelable, as Android's Dialog.dispatchKeyEvent does
        static readonly System.Collections.Generic.List<Dialog> showing = new System.Collections.Generic.List<Dialog>();
        public static Dialog Front { get { lock (showing) return showing.Count > 0 ? showing[showing.Count - 1] : null; } }
        bool cancelable = true;
        Android.Content.IDialogInterfaceOnCancelListener cancelListener;
        Android.Content.IDialogInterfaceOnKeyListener keyListener;
        public bool RequestWindowFeature(int featureId) => true;
        public void SetContentView(int layoutResID) { }
        // for 154's wait dialog: the key hooks (a key the dialog takes is not Back's cancel), the
        // cancel event, hiding (no longer showing, not dismissed) and a content view
        public virtual bool OnKeyDown(Android.Views.Keycode keyCode, Android.Views.KeyEvent e) => false;
        public virtual bool OnKeyUp(Android.Views.Keycode keyCode, Android.Views.KeyEvent e) => false;
        public event EventHandler CancelEvent;
        public void Hide()
        {
            IsShowing = false;
            lock (showing)
                showing.Remove(this);
        }
        public void SetContentView(Android.Views.View view) { }
        public void SetOnCancelListener(Android.Content.IDialogInterfaceOnCancelListener listener) { cancelListener = listener; }
        public void SetOnKeyListener(Android.Content.IDialogInterfaceOnKeyListener onKeyListener) { keyListener = onKeyListener; }
        public virtual bool DispatchKeyEvent(Android.Views.KeyEvent e)
        {
            if (keyListener != null && keyListener.OnKey(this, e.KeyCode, e))
                return true;
            if (e.Action == Android.Views.KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e))
                return true;
            if (e.KeyCode != Android.Views.Keycode.Back || !cancelable)
                return false;
            Cancel();
            return true;
        }
    }

    public class ProgressDialog : Dialog
    {
        public ProgressDialog(Context context) { }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void CreateNotificationChannel(NotificationChannel channel) { }
    }

    public sealed class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { }
        public NotificationVisibility LockscreenVisibility { get; set; }
    }

    public enum NotificationImportance
    {
        None = 0,
        Max = 5,
    }

    public enum NotificationVisibility
    {
        Private = 0,
    }

    public class ActivityManager : Java.Lang.Object
    {
        public System.Collections.Generic.IList<RunningAppProcessInfo> RunningAppProcesses { get; } = new System.Collections.Generic.List<RunningAppProcessInfo>();

        public class RunningAppProcessInfo : Java.Lang.Object
        {
            public string ProcessName { get; set; }
        }

        public class TaskDescription : Java.Lang.Object
        {
            public TaskDescription(string label, Android.Graphics.Bitmap icon, int colorPrimary) { }
        }
    }
}
