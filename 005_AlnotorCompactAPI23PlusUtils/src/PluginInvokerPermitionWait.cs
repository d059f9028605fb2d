/*
 * Gates calls to a wrapped service object on the outcome of an Android runtime permission request
 * shown in a separate activity. Run works out which permissions are not yet granted and starts
 * RequestPermitionActivity with them and a fresh GUID, which it returns; it returns an empty
 * string when there is nothing to ask. In OnCreate the activity registers itself under that GUID
 * in a static dictionary, then asks for the permissions, and it signals its event when destroyed.
 * WaitForPermitionRequestResult polls the dictionary until the activity appears, blocks on that
 * event and caches the outcome per GUID. PluginInvokerPermitionWait calls it before each Invoke
 * and forwards to the base invoker only on success.
 */
using Alnotor.PluginInterop;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Compact.API23Plus.Utils
{
    /// <summary>
    /// Класс обертка для вызова методов сервиса с проверкой его разрешений и всплывающим окном запроса прав.
    /// Поскольку разрешения могут быть не выданные или отозванные, то нельзя точно знать что делать во время их запроса.
    /// Поэтому этот класс выполняет ожидание получения необходимых прав перед вызовом main потока сервиса.
    /// </summary>
    public class PluginInvokerPermitionWait : ServicePluginInvoker
    {
        /// <summary>
        /// permitionGuid is the value returned by Run; a null or empty value lets every call pass
        /// without waiting, and afterWait may be null.
        /// </summary>
        public PluginInvokerPermitionWait(object obj, string permitionGuid, Action afterWait) : base(obj)
        {
            _permitionGuid = permitionGuid;
            _afterWait = afterWait;
        }

        public override string Invoke(string methodName, string[] @params)
        {
            // Blocks the calling thread until the request tied to _permitionGuid finishes; later
            // calls with the same GUID get the cached result at once.
            if (!RequestPermitionActivity.WaitForPermitionRequestResult(_permitionGuid))
            {
                try
                {
                    // On refusal the caller gets a serialized SecurityException instead of a
                    // method result, or null if serialization throws.
                    return ObjectSerializer.Serialize(new System.Security.SecurityException("Не получены необходимые права для работы сервиса."));
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
            {
                // The flag is static, so once any instance has run its callback, later calls on
                // this or other instances skip theirs; it is set before the call, so a throwing
                // callback is not retried.
                if (!_afterWaitInvoked && _afterWait != null)
                {
                    _afterWaitInvoked = true;
                    _afterWait();
                }
                return base.Invoke(methodName, @params);
            }
        }

        private string _permitionGuid;
        private Action _afterWait;
        static private bool _afterWaitInvoked;
    }

    /// <summary>
    /// Майн активити для запроса прав доступа.
    /// Имеет два режима: запрос определенных прав, показ сообщение пользователю
    /// </summary>
    [Android.App.Activity(Label = "RequestPermitionActivity", Theme = "@style/AppTheme.NoActionBar")]
    public class RequestPermitionActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Вызвать активити запроса прав доступа, чтобы поставить на ожидание код до завершения запроса.
        /// Если передать пустой список прав, например если все необходимые права были разрешены, то эта функция сразу выполнит возврат.
        /// </summary>
        /// <param name="service"></param>
        /// <param name="permitions"></param>
        public static string Run(Android.Content.Context service, params string[] permitions)
        {
            return Run("", service, permitions);
        }

        /// <summary>
        /// Вызвать активити запроса прав доступа, чтобы поставить на ожидание код до завершения запроса.
        /// Если передать пустой список прав, например если все необходимые права были разрешены, то эта функция сразу выполнит возврат.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="service"></param>
        /// <param name="permitions"></param>
        public static string Run(string title, Android.Content.Context service, params string[] permitions)
        {
            // Below API 23 permissions are granted at install time, and the empty string makes
            // WaitForPermitionRequestResult return true immediately.
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.M)
                return "";

            // Only permissions not yet granted are requested; e.g. asking for camera and storage
            // with camera already granted sends just storage.
            List<string> permitionsToRequest = new List<string>();
            foreach (string p in permitions)
                if (service.CheckSelfPermission(p) != Android.Content.PM.Permission.Granted)
                    permitionsToRequest.Add(p);

            if (permitionsToRequest.Count <= 0)
                return "";

           // The GUID links this call to the activity instance through the intent extra and the
           // _activities dictionary.
           var requestId = Guid.NewGuid().ToString();

            var intent = new Android.Content.Intent(service, typeof(RequestPermitionActivity));
            // NewTask is needed to start an activity from a non-activity context such as a
            // service.
            intent.AddFlags(Android.Content.ActivityFlags.NewTask);
            intent.PutExtra(PERMITION_INTENT_EXTRA_NAME, permitionsToRequest.ToArray());
            intent.PutExtra(REQUESTID_INTENT_EXTRA_NAME, requestId);
            intent.PutExtra(TITLE_INTENT_EXTRA_NAME, title);
            service.StartActivity(intent);

            // Returns without waiting; pass the GUID to WaitForPermitionRequestResult or to
            // PluginInvokerPermitionWait.
            return requestId;
        }

        /// <summary>
        /// Request code of this instance, compared in OnRequestPermissionsResult so that results of
        /// other requests are ignored.
        /// </summary>
        private int _internalRequestCode;
        /// <summary>
        /// Shared counter that gives each registered instance its own code; the first request uses
        /// 9875.
        /// </summary>
        private static int _requestCodeCounter = 9874;

        /// <summary>
        /// Starts the activity in message mode; OnCreate sees TASK_SHOWMESSAGE and shows the dialog
        /// instead of requesting permissions.
        /// </summary>
        public static void RunMessage(Android.Content.Context context, string title, string text)
        {
            var intent = new Android.Content.Intent(context, typeof(RequestPermitionActivity));
            intent.AddFlags(Android.Content.ActivityFlags.NewTask);
            intent.PutExtra(INTENT_EXTRA_TASK, TASK_SHOWMESSAGE);
            intent.PutExtra(INTENT_EXTRA_TITLE, title);
            intent.PutExtra(INTENT_EXTRA_TEXT, text);
            context.StartActivity(intent);
        }

        public void ShowMessage(string title, string text)
        {
            // The activity stays hidden and only the dialog is shown; pressing OK finishes the
            // activity.
            SetVisible(false);

            RunOnUiThread(() =>
            {
                var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                    .SetTitle(title)
                    .SetPositiveButton(Android.Resource.String.Ok, (sender, which) =>
                    {
                        Finish();
                    }).SetIcon(Android.Resource.Drawable.IcDialogAlert);
                // FromHtml with flags exists from API 24, so older versions use the
                // single-argument overload.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
                    builder.SetMessage(Android.Text.Html.FromHtml(text, Android.Text.FromHtmlOptions.ModeLegacy));
                else
#pragma warning disable CS0618 // Тип или член устарел
                    builder.SetMessage(Android.Text.Html.FromHtml(text));
#pragma warning restore CS0618 // Тип или член устарел
                var dialog = builder.Create();
                dialog.Show();
                // The message view is looked up after Show so that links in the HTML text become
                // clickable.
                var textView = dialog.FindViewById<Android.Widget.TextView>(Android.Resource.Id.Message);
                if (textView != null)
                    textView.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            });
        }

        /// <summary>
        /// Returns the given context unchanged.
        /// </summary>
        public static Android.Content.Context GetActivityContext(Android.Content.Context context)
        {
            return context;
        }

        public static bool WaitForPermitionRequestResult(string requestGuid)
        {
            // An empty GUID is what Run returns when nothing needs asking, so it counts as
            // granted.
            if (string.IsNullOrEmpty(requestGuid))
                return true;
            // A finished request is answered from the cache, so repeated waits on the same GUID
            // don't block.
            lock (_activityResult)
            {
                if (_activityResult.ContainsKey(requestGuid))
                    return _activityResult[requestGuid];
            }

            RequestPermitionActivity activity = null;
            // The activity is created asynchronously after StartActivity, so this polls every 20
            // ms until OnCreate has registered it under the GUID.
            while (true)
            {
                lock (_activities)
                {
                    if (_activities.ContainsKey(requestGuid))
                        activity = _activities[requestGuid];
                }

                if (activity != null)
                    break;
                System.Threading.Thread.Sleep(20);
            }
            // Released by OnDestroy, which follows Finish after the permission result, so the
            // result field is final here.
            activity._waitForPermitionRequestDone.WaitOne();

            // The result is cached and the activity entry removed, so the static dictionary no
            // longer holds the instance.
            lock (_activityResult)
                _activityResult[requestGuid] = activity._permitionResult;
            lock (_activities)
                _activities.Remove(requestGuid);

            return _activityResult[requestGuid];
        }

        /// <summary>
        /// Maps a GUID to its running activity; filled in OnCreate, emptied by
        /// WaitForPermitionRequestResult, and guarded by locking the dictionary itself.
        /// </summary>
        private static Dictionary<string, RequestPermitionActivity> _activities = new Dictionary<string, RequestPermitionActivity>();
        /// <summary>
        /// Maps a GUID to its final outcome; entries are never removed.
        /// </summary>
        private static Dictionary<string, bool> _activityResult = new Dictionary<string, bool>();
        private bool _permitionResult;
        private System.Threading.ManualResetEvent
            _waitForPermitionRequestDone = new System.Threading.ManualResetEvent(false);
        private const string PERMITION_INTENT_EXTRA_NAME = "permitions";
        private const string REQUESTID_INTENT_EXTRA_NAME = "requestid";
        private const string TITLE_INTENT_EXTRA_NAME = "apptitle";

        private const string INTENT_EXTRA_TASK = "task";
        private const string TASK_SHOWMESSAGE = "showmessagetask";
        private const string TASK_JUSTCREATE = "justCreate";
        private const string INTENT_EXTRA_TITLE = "title";
        private const string INTENT_EXTRA_TEXT = "text";

        /// <summary>
        /// On the TASK_JUSTCREATE path, staticContext receives the new activity, and staticEvent,
        /// when not null, is set to signal that it exists.
        /// </summary>
        static System.Threading.ManualResetEvent staticEvent;
        static Android.Content.Context staticContext;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Reset so that a waiter sees false if the activity is destroyed without a result.
            _permitionResult = false;
            _waitForPermitionRequestDone.Reset();

            var task = Intent.GetStringExtra(INTENT_EXTRA_TASK);
            // Message mode returns early, so the instance is never added to _activities.
            if (!string.IsNullOrEmpty(task) && task == TASK_SHOWMESSAGE)
            {
                ShowMessage(Intent.GetStringExtra(INTENT_EXTRA_TITLE), Intent.GetStringExtra(INTENT_EXTRA_TEXT));
                return;
            }
            else if (task == TASK_JUSTCREATE)
            {
                staticContext = this;
                if (staticEvent != null)
                {
                    SetVisible(false);
                    staticEvent.Set();
                    return;
                }
            }
            else
            {
                var permitions = Intent.GetStringArrayExtra(PERMITION_INTENT_EXTRA_NAME);
                var requestGuid = Intent.GetStringExtra(REQUESTID_INTENT_EXTRA_NAME);
                var title = Intent.GetStringExtra(TITLE_INTENT_EXTRA_NAME);
                lock (_activities)
                {
                    // A duplicate GUID is logged and the instance is not registered, leaving
                    // _internalRequestCode at 0.
                    if (_activities.ContainsKey(requestGuid)) // Dictionary.TryAdd is not in .NET Framework 4.8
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
                Title = title;
                // The result arrives in OnRequestPermissionsResult with the same request code.
                AndroidX.Core.App.ActivityCompat.RequestPermissions(this, permitions, _internalRequestCode);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Setting the event here, rather than in the result callback, also releases the waiter
            // if the activity closes by other means, with _permitionResult still false.
            _waitForPermitionRequestDone.Set();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode != _internalRequestCode)
                return;
            // One denial fails the whole request; e.g. two granted and one denied gives false.
            foreach (var res in grantResults)
                if (res != Android.Content.PM.Permission.Granted)
                {
                    _permitionResult = false;
                    Finish();
                    return;
                }
            // An empty grantResults array counts as denied.
            _permitionResult = grantResults.Length > 0;
            Finish();
        }
    }
}
