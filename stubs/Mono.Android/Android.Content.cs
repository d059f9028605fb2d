// Stand-in for Android.Content and Android.Content.PM of Mono.Android (Xamarin/.NET for Android).
// Intent extras store and return values; a broadcast reaches, at once and in this process, the receivers registered
// for its action; the other Context calls that reach the system (start an activity) do nothing here, and every
// permission counts as granted.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string WifiService = "wifi";
        public const string SensorService = "sensor";
        public const string WindowService = "window";
        public const string InputService = "input";
        public const string UsbService = "usb";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public virtual Context ApplicationContext => Android.App.Application.Context;

        protected Context() { }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Permission CheckSelfPermission(string permission) => Permission.Granted;
        public virtual void StartActivity(Intent intent) { }
        /// <summary>Of the system services only the notification manager, the USB service (no device) and the connectivity service (no network) are here.</summary>
        public virtual Java.Lang.Object GetSystemService(string name) => name == NotificationService ? new Android.App.NotificationManager() : name == UsbService ? new Android.Hardware.Usb.UsbManager() : name == ConnectivityService ? new Android.Net.ConnectivityManager() : name == "location" ? new Android.Locations.LocationManager() : null;
        public virtual void SendBroadcast(Intent intent, string receiverPermission) => SendBroadcast(intent);
        public virtual void SendBroadcast(Intent intent)
        {
            foreach (var r in registered.ToArray())
                if (r.Item2.Actions.Contains(intent.Action))
                    r.Item1.OnReceive(r.Item3, intent);
        }
        // for 154's Android list: a context's resources are the app's, one for the process (the
        // display's metrics, the system's)
        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            registered.Add(Tuple.Create(receiver, filter, this));
            return null;
        }
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, string broadcastPermission, Handler scheduler) => RegisterReceiver(receiver, filter);
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, string broadcastPermission, Handler scheduler, ActivityFlags flags) => RegisterReceiver(receiver, filter);
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => registered.RemoveAll(r => r.Item1 == receiver);
        public virtual Java.IO.File GetExternalFilesDir(string type) => null;
        public virtual Java.IO.File FilesDir => null;
        public virtual string PackageName => null;
        // the device's package manager, one for the process (no application is installed)
        static readonly PackageManager packageManager = new PackageManager();
        public virtual PackageManager PackageManager => packageManager;
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Named(name);

        /// <summary>The receivers registered in this process (Android's activity manager keeps them).</summary>
        static readonly List<Tuple<BroadcastReceiver, IntentFilter, Context>> registered = new List<Tuple<BroadcastReceiver, IntentFilter, Context>>();

        /// <summary>The receivers of the action first, then the result receiver, as Android orders them.</summary>
        public virtual void SendOrderedBroadcast(Intent intent, string receiverPermission, BroadcastReceiver resultReceiver, Handler scheduler, Android.App.Result initialCode, string initialData, Bundle initialExtras)
        {
            SendBroadcast(intent);
            resultReceiver?.OnReceive(this, intent);
        }

        public virtual ComponentName StartService(Intent service) => null;
        public virtual ComponentName StartForegroundService(Intent service) => null;
        public virtual Android.Content.ContentResolver ContentResolver => null;
        public virtual ApplicationInfo ApplicationInfo { get; } = new ApplicationInfo();
        // The app's databases: `databases` in the program's folder.
        public virtual Java.IO.File GetDatabasePath(string name) => new Java.IO.File(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "databases", name));
        public virtual Android.Database.Sqlite.SQLiteDatabase OpenOrCreateDatabase(string name, FileCreationMode mode, Android.Database.Sqlite.ISQLiteDatabaseCursorFactory factory) => new Android.Database.Sqlite.SQLiteDatabase(GetDatabasePath(name).Path);
        public virtual Java.Lang.Object GetSystemService(Java.Lang.Class serviceClass) => null;
        // No other application's service is here to bind (as for a service not installed: false, nothing connects).
        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags) => false;
        /// <summary>No other application's service runs here, so none is stopped.</summary>
        public virtual bool StopService(Intent service) => false;
        // nothing is bound here, so there is nothing to unbind
        public virtual void UnbindService(IServiceConnection conn) { }
        /// <summary>The app's private folder app_&lt;name&gt; (created), beside the program.</summary>
        public virtual Java.IO.File GetDir(string name, FileCreationMode mode) => new Java.IO.File(System.IO.Directory.CreateDirectory(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app_" + name)).FullName);
        public virtual Java.Lang.ClassLoader ClassLoader { get; } = new Java.Lang.ClassLoader();
        /// <summary>No other application is installed here.</summary>
        public virtual Context CreatePackageContext(string packageName, PackageContextFlags flags) => throw new Android.Content.PM.PackageManager.NameNotFoundException(packageName);
        public virtual void SendOrderedBroadcast(Intent intent, string receiverPermission) => SendBroadcast(intent);
        public virtual Android.Content.Res.Resources.Theme Theme { get; } = new Android.Content.Res.Resources.Theme();
        // for 154's switches: no theme or style attribute is set here, so each reads its default
        public Android.Content.Res.TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs) => new Android.Content.Res.TypedArray();
        public Android.Content.Res.TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new Android.Content.Res.TypedArray();
        // no drawable resource file is read here: a drawable resource comes as a plain shape drawable
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.GradientDrawable();
    }

    [Flags]
    public enum PackageContextFlags
    {
        IncludeCode = 1,
        IgnoreSecurity = 2,
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent(string action) { Action = action; }

        public Intent(Intent o) { extras = new Dictionary<string, object>(o.extras); }

        public Intent SetComponent(ComponentName component) => this;

        public Intent(string action, Android.Net.Uri uri) { }

        public Intent(Context packageContext, Type type) { }

        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent SetData(Android.Net.Uri data) => this;

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v as string : null;

        public string[] GetStringArrayExtra(string name) => extras.TryGetValue(name, out var v) ? v as string[] : null;

        public Intent() { }

        public string Action { get; set; }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetPackage(string packageName) => this;

        public Intent PutExtra(string name, bool value)
        {
            extras[name] = value;
            return this;
        }

        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        public Intent AddCategory(string category) => this;

        public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var v) ? (int)v : defaultValue;

        public Intent PutExtra(string name, byte[] value)
        {
            extras[name] = value;
            return this;
        }

        public byte[] GetByteArrayExtra(string name) => extras.TryGetValue(name, out var v) ? v as byte[] : null;

        public bool HasExtra(string name) => extras.ContainsKey(name);

        public Intent SetClassName(string packageName, string className) => this;

        public Intent SetFlags(ActivityFlags flags) => this;

        public const string CategoryDefault = "android.intent.category.DEFAULT";

        public Bundle Extras => extras.Count == 0 ? null : new Bundle(extras);

        public Intent PutExtra(string name, Bundle value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            foreach (string key in extras.KeySet())
                this.extras[key] = extras.Get(key);
            return this;
        }

        public Bundle GetBundleExtra(string name) => extras.TryGetValue(name, out var v) ? v as Bundle : null;

        public Intent PutExtra(string name, long value)
        {
            extras[name] = value;
            return this;
        }

        public bool GetBooleanExtra(string name, bool defaultValue) => extras.TryGetValue(name, out var v) ? (bool)v : defaultValue;

        public Intent PutExtra(string name, sbyte value)
        {
            extras[name] = value;
            return this;
        }

        public sbyte GetByteExtra(string name, sbyte defaultValue) => extras.TryGetValue(name, out var v) ? (sbyte)v : defaultValue;

        public Intent PutExtra(string name, Android.OS.IParcelable value)
        {
            extras[name] = value;
            return this;
        }

        public Android.Content.PM.ResolveInfo ResolveActivity(Android.Content.PM.PackageManager pm) => pm?.ResolveActivity(this, 0);
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        IncludeStoppedPackages = 0x20,
        ClearTop = 0x4000000,
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Java.Lang.Class cls) { }
        public ComponentName(string pkg, string cls) { }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }

        protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter() { }

        public IntentFilter(string action) { AddAction(action); }

        internal List<string> Actions { get; } = new List<string>();

        public void AddAction(string action) => Actions.Add(action);

        public void AddCategory(string category) { }
    }

    public class ContentResolver : Java.Lang.Object
    {
        // No content provider is installed: nothing is inserted (no row's uri) and nothing deleted.
        public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values) => null;
        public int Delete(Android.Net.Uri url, string where, string[] selectionArgs) => 0;
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    /// <summary>A key pressed in a dialog (its KeyPress event).</summary>
    public class DialogKeyEventArgs : EventArgs
    {
        public DialogKeyEventArgs(bool handled, Android.Views.Keycode keyCode, Android.Views.KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
        public bool Handled { get; set; }
        public Android.Views.Keycode KeyCode { get; }
        public Android.Views.KeyEvent Event { get; }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Granted = 0,
        Denied = -1,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        ReverseLandscape = 8,
        ReversePortrait = 9,
    }

    [Flags]
    public enum ConfigChanges
    {
        UiMode = 512,
    }

    [Flags]
    public enum ForegroundService
    {
        TypeSpecialUse = 1073741824,
    }
}

namespace Android.Content
{
    /// <summary>A bound service's connection (nothing binds a service here: the stand-in has no other process).</summary>
    public interface IServiceConnection : Android.Runtime.IJavaObject
    {
        void OnServiceConnected(ComponentName name, Android.OS.IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }
}

namespace Android.Content
{
    public class ActivityNotFoundException : Java.Lang.Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}
