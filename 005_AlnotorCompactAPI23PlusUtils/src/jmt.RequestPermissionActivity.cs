/*
 * Runs a transparent activity that asks the user for runtime permissions on behalf of a service,
 * and also shows simple message dialogs. Run starts the activity with a new guid; OnCreate
 * registers itself under that guid in _activities and calls RequestPermissions;
 * OnRequestPermissionsResult stores the outcome and finishes; OnDestroy then sets the instance's
 * event. WaitForPermissionRequestResult, called on a worker thread, polls _activities for the
 * guid, blocks on that event, caches the outcome in _activityResult, and removes the activity
 * entry. Both dictionaries are static and guarded by locking the dictionary itself.
 */
namespace Alnotor.Compact.API23Plus.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;

    using AndroidX.Core.App;
    using AndroidX.Core.Content;
    using AndroidX.AppCompat.App;

    using Android.Widget;

    [Activity(Label = "RequestPermissionActivity", Theme = "@style/AppTheme.NoActionBar", ConfigurationChanges = Android.Content.PM.ConfigChanges.UiMode)]
    public class RequestPermissionActivity : AppCompatActivity
    {
        private const string PERMISSION_INTENT_EXTRA_NAME = "permitions";
        private const string REQUEST_ID_INTENT_EXTRA_NAME = "requestid";
        private const string TITLE_INTENT_EXTRA_NAME = "apptitle";

        /// <summary>
        /// Incremented before use, so the first registered activity gets request code 9875.
        /// </summary>
        private static int _requestCodeCounter = 9874;
        /// <summary>
        /// Maps a request guid to its live activity, from OnCreate until a waiter has read its
        /// result.
        /// </summary>
        private static Dictionary<string, RequestPermissionActivity> _activities = new Dictionary<string, RequestPermissionActivity>();

        /// <summary>
        /// Caches each finished request's outcome by guid, so later waits on the same guid return
        /// at once.
        /// </summary>
        private static Dictionary<string, bool> _activityResult = new Dictionary<string, bool>();

        private int _internalRequestCode;
        /// <summary>
        /// Set only in OnDestroy, so a waiter wakes after the activity has finished, whatever the
        /// result.
        /// </summary>
        private readonly ManualResetEvent _waitForPermissionRequestDone = new ManualResetEvent(false);

        private bool _permissionResult;

        public static string Run(Context service, params string[] permissions)
        {
            // An empty title sets an empty activity title.
            return Run("", service, permissions);
        }

        public static string Run(
                string title,
                Context service,
                params string[] permissions)
        {
            // Returns an empty guid, which WaitForPermissionRequestResult treats as granted.
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
            {
                // версия 6.0 - первая, в которой были введены runtime-права
                return "";
            }

            // Only permissions not yet granted are sent to the activity; if all are granted, no
            // activity starts and an empty guid is returned.
            List<string> missingPermissions = new List<string>();
            foreach (string permission in permissions)
            {
                if (service.CheckSelfPermission(permission) != Permission.Granted)
                {
                    missingPermissions.Add(permission);
                }
            }

            if (missingPermissions.Count <= 0)
            {
                return "";
            }

            string guid = Guid.NewGuid().ToString();

            Intent intent = new Intent(service, typeof(RequestPermissionActivity));
            // Needed because the caller is a service context, not an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            intent.PutExtra(RequestPermissionActivity.PERMISSION_INTENT_EXTRA_NAME, missingPermissions.ToArray());
            intent.PutExtra(RequestPermissionActivity.REQUEST_ID_INTENT_EXTRA_NAME, guid);
            intent.PutExtra(RequestPermissionActivity.TITLE_INTENT_EXTRA_NAME, title);

            service.StartActivity(intent);
            // Callers pass this guid to WaitForPermissionRequestResult to learn the outcome.
            return guid;
        }

        private const string INTENT_EXTRA_TASK = "task";
        private const string TASK_SHOWMESSAGE = "showmessagetask";
        private const string TASK_JUSTCREATE = "justCreate";
        private const string INTENT_EXTRA_TITLE = "title";
        private const string INTENT_EXTRA_TEXT = "text";

        private static ManualResetEvent staticEvent;
        private static Context staticContext;

        /// <summary>
        /// Starts the activity in message mode; OnCreate then shows a dialog and never registers a
        /// guid.
        /// </summary>
        public static void RunMessage(Context context, string title, string text)
        {
            Intent intent = new Intent(context, typeof(RequestPermissionActivity));
            intent.AddFlags(ActivityFlags.NewTask);
            intent.PutExtra(INTENT_EXTRA_TASK, TASK_SHOWMESSAGE);
            intent.PutExtra(INTENT_EXTRA_TITLE, title);
            intent.PutExtra(INTENT_EXTRA_TEXT, text);
            context.StartActivity(intent);
        }

        public void ShowMessage (string title, string text)
        {
            // The activity stays hidden and only the dialog is seen; the Yes button finishes the
            // activity.
            SetVisible(false);
            RunOnUiThread(delegate {
                new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                .SetTitle(title)
                .SetMessage(text)
                .SetPositiveButton(
                    Android.Resource.String.Yes,
                    delegate
                    {
                        Finish();
                    })
                .SetIcon(Android.Resource.Drawable.IcDialogAlert)
                .Create().Show();
            });
        }
        
        public static Context GetActivityContext(Context context)
        {
            // Returns the given context unchanged.
            return context;
        }

        public static bool WaitForPermissionRequestResult(string requestGuid)
        {
            // Matches Run's empty result for "nothing to ask", so no wait happens.
            if (string.IsNullOrEmpty(requestGuid))
            {
                return true;
            }

            lock (_activityResult)
            {
                if (_activityResult.ContainsKey(requestGuid))
                {
                    return _activityResult[requestGuid];
                }
            }

            RequestPermissionActivity activity = null;

            // The activity may not have reached OnCreate yet, so this polls every 20 ms until it
            // is registered under the guid; a guid never registered keeps this thread looping.
            while (true)
            {
                lock (_activities)
                {
                    if (_activities.ContainsKey(requestGuid))
                    {
                        activity = _activities[requestGuid];
                    }
                }

                if (activity != null)
                {
                    break;
                }

                Thread.Sleep(20);
            }

            // Blocks until OnDestroy sets the event; _permissionResult was written before Finish,
            // so it is final here.
            activity._waitForPermissionRequestDone.WaitOne();

            lock (_activityResult)
            {
                // добавим результат запроса в словарь результатов запроса прав
                _activityResult[requestGuid] = activity._permissionResult;
            }

            // уберем активити из словаря, т.к. запрос выполнен
            lock (_activities)
            {
                _activities.Remove(requestGuid);
            }

            // Read outside the lock; the entry was written above and is not removed by the shown
            // code.
            return _activityResult[requestGuid];
        }

        /// <summary>
        /// Registers the activity under the request guid of its intent, so the waiting threads find
        /// it, and asks for the permissions; in message mode it only shows the dialog.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _permissionResult = false;
            // Clears the state before choosing a mode, so a waiter never sees a stale result.
            _waitForPermissionRequestDone.Reset();

            string task = Intent.GetStringExtra(INTENT_EXTRA_TASK);
            if (task == TASK_SHOWMESSAGE)
            {
                ShowMessage(Intent.GetStringExtra(INTENT_EXTRA_TITLE), Intent.GetStringExtra(INTENT_EXTRA_TEXT));
                return;
            }

            if (task == TASK_JUSTCREATE)
            {
                // Just-create mode stores this activity in staticContext and, if staticEvent is
                // set, hides itself and signals that event.
                staticContext = this;
                if (staticEvent != null)
                {
                    SetVisible(false);
                    staticEvent.Set();
                }
                return;
            }

            string requestGuid = Intent.GetStringExtra(REQUEST_ID_INTENT_EXTRA_NAME);
            lock (_activities)
            {
                // A second activity with the same guid is logged and keeps request code 0, so its
                // permission result is ignored by OnRequestPermissionsResult.
                if (_activities.ContainsKey(requestGuid))
                {
                    Log.Write("OnCreate: i can't add the activity key " + requestGuid, Log.LogType.Error);
                }
                else
                {
                    _activities.Add(requestGuid, this);
                    _requestCodeCounter++;
                    _internalRequestCode = _requestCodeCounter;
                }
            }

            Title = Intent.GetStringExtra(TITLE_INTENT_EXTRA_NAME);
            // The result comes back through OnRequestPermissionsResult with this request code.
            ActivityCompat.RequestPermissions(this, Intent.GetStringArrayExtra(PERMISSION_INTENT_EXTRA_NAME), _internalRequestCode);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _waitForPermissionRequestDone.Set();
        }

        public override void OnRequestPermissionsResult(
            int requestCode,
            string[] permissions,
            [GeneratedEnum]Permission[] grantResults)
        {
            // Results for other request codes are ignored and leave this activity open.
            if (requestCode != _internalRequestCode)
            {
                return;
            }

            // One denied permission makes the whole request fail; an empty result array counts as
            // denied.
            foreach (Permission permission in grantResults)
            {
                if (permission != Permission.Granted)
                {
                    _permissionResult = false;
                    // The result is written before Finish, because OnDestroy then releases the
                    // waiting thread, which reads it.
                    Finish();
                    return;
                }
            }

            _permissionResult = grantResults.Length > 0;
            Finish();
            return;
        }
    }
}
