/*
 * Detects a run that ended without a clean close by storing a per-process session id in the
 * default shared preferences at startup and removing it on normal close. IsCrashedPreviously
 * reports a crash when a stored id exists that differs from the current one. SendLogs and
 * SendCrashLogs check a stored consent flag and show a consent dialog if it is absent. On consent,
 * an AsyncSender task gathers log, screenshot, license and document files, posts them as multipart
 * form data, and shows the server's reply as a ticket ID. CrashLogsSendingCompleteOrCanceled is
 * raised through OnSent when the result dialog's OK is pressed, or when the crash consent dialog
 * is declined or times out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Trtest;
using Core.Libraries;
using Core.Parsing;
using TrtestForms.Properties;

namespace Alnotor.CompactForms.CrashDetect {
    public class CrashDetector
    {
        private const string LOG_RECIEVER_URL = "https://quality.logs.example/api/LogsReceiver";

        /// <summary>
        /// Preferences key for the consent flag; it is written as true by the Allow button and read
        /// by HasSendingUserDataPermission.
        /// </summary>
        private const string SENDING_USER_DATA_PERMISSION_GIVEN_KEY = "sendingUserDataPermitted";

        /// <summary>
        /// Preferences key holding the running process's session id; if it is still present when a
        /// new process starts, the last session did not reach OnApplicationClosing.
        /// </summary>
        private const string CrashDetectKey = "crashDetect";

        /// <summary>
        /// Generated once per process in the static constructor, so every call in one process
        /// compares against the same id, and each new process gets a new one.
        /// </summary>
        private static readonly string CurrentSession;

	    private static object waitMessageObj = new object();
	    /// <summary>
	    /// Holds the running AsyncSender until OnPostExecute sets it back to null; a second send
	    /// replaces the reference.
	    /// </summary>
	    private static AsyncSender sender;
	    /// <summary>
	    /// Makes OnSendButton act only once; it is set to true on the first call and nothing in
	    /// this class resets it.
	    /// </summary>
	    public static bool SendButtonPass = false;

        /// <summary>
        /// Message code that TimeoutHandler reacts to; messages with other codes are ignored.
        /// </summary>
        private const int MESSAGE_DISMISS_DIALOG_CONST = 0;

        /// <summary>
        /// Delay in milliseconds (10 s) before the crash consent dialog is dismissed automatically.
        /// </summary>
        private const int TIMEOUT_CONST = 10000;

        static CrashDetector()
		{
			CurrentSession = System.Guid.NewGuid().ToString();
		}

		/// <summary>Отправить логи разработчикам.</summary>
		public static void SendLogs(Context context, Bundle bundle, string? docPath = null, string? applicationPath = null)
		{
			// Exceptions from preference access or dialog creation are logged and not passed to
			// the caller.
			try
			{
				// Give permisson to send logs - show dialog and ask the user to grant permission.
				if (!HasSendingUserDataPermission(context))
				{
					var title = LR.Get("Sending logs");
					var message = LR.Get("To improve the app quality we will collect and send this data: device manufacturer and model, app version and error messages that occurred while the application was running. The collected data is not passed on to third parties.");
					// Runs only when the user presses Allow, after the consent flag has been
					// committed.
					Action agreeCallback = () => { SendLogsToDevelopers(context, bundle, docPath, applicationPath); };

					var dialog = CreateRequestPermissionForm(context, title, message, agreeCallback);
					dialog.Show();
				}
				// We have permission to send logs - send.
				else
				{
					// Consent was stored on an earlier run, so the upload starts without asking
					// again.
					SendLogsToDevelopers(context, bundle, docPath, applicationPath);
				}
			}
			catch (Exception ex)
			{
				Log.Write("Send logs failed", ex);
			}
		}

        public static void SendCrashLogs(Context context, Bundle bundle, string? docPath = null, string? applicationPath = null)
        {
            try
            {
                // Give permisson to send logs - show dialog and ask the user to grant permission.
                if (!HasSendingUserDataPermission(context))
                {
                    var title = LR.Get("Quality improvement");
                    // Built from three parts; the middle part puts a blank line between the two
                    // sentences.
                    var messageSb = new Java.Lang.StringBuilder();
                    messageSb.Append(LR.Get("The application encountered a critical error in the last session."));
                    messageSb.Append(LR.Get("\n\n"));
                    messageSb.Append(LR.Get("We will collect and send this data: device manufacturer and model, app version and error messages that occurred while the application was running. The collected data is not passed on to third parties."));

                    var message = messageSb.ToString();
                    Action agreeCallback = () => { SendLogsToDevelopers(context, bundle, docPath, applicationPath); };
                    // Runs on "Not now", on timeout and on any dismissal without consent, so
                    // CrashLogsSendingCompleteOrCanceled is raised once when the user does not agree.
                    Action dismissCallback = () => { OnSent(bundle); };

                    var dialog = CreateRequestPermissionForm(context, title, message, agreeCallback, dismissCallback);

                    // There is a time limit for the user to decide whether to send logs or not since it can halt Activity starting
                    var timeoutHandler = new TimeoutHandler(() => {
                        // The IsShowing check skips the dismissal when a button has already closed
                        // the dialog.
                        if (dialog != null && dialog.IsShowing)
                        {
                            dialog.Dismiss();
                        }
                    });

                    dialog.Show();
                    // A Handler created without arguments binds to the calling thread's looper, so
                    // this call needs a thread with a looper, normally the UI thread.
                    timeoutHandler?.SendEmptyMessageDelayed(MESSAGE_DISMISS_DIALOG_CONST, TIMEOUT_CONST);
                }
                // We have permission to send logs - send.
                else
                {
                    SendLogsToDevelopers(context, bundle, docPath, applicationPath);
                }
            }
            catch (Exception ex)
            {
                Log.Write("Send crash logs failed", ex);
            }
        }

        // Create alert dialog to request a permission to send logs.
        private static AlertDialog CreateRequestPermissionForm(
            Context context,
            string title,
            string message,
            Action agreeCallback,
            Action? dismissCallback = null
        )
        {
            // Fetched once here so the Allow lambda can capture the preferences and write the
            // consent flag into them.
            var prefs = GetPrefs(context);

            var alertDialogBuilder = new AlertDialog.Builder(context);
            alertDialogBuilder.SetTitle(title);
            alertDialogBuilder.SetMessage(message);
            // Back presses and outside taps do not close the dialog; it closes only through a
            // button or an explicit Dismiss, such as the timeout.
            alertDialogBuilder.SetCancelable(false);

            // Shared by the button lambdas and the dismiss listener. Android also dismisses the
            // dialog after a button click, so the listener still runs; this flag keeps
            // dismissCallback from running a second time after Not now, or at all after Allow.
            var handled = false;

            // We're not asking again, close the dialog and don't send anything to developers
            alertDialogBuilder.SetNeutralButton(LR.Get("Not now"), (sender, e) => {
                handled = true;
                dismissCallback?.Invoke();
            });

            // Save in preferences that user allowed to send logs and callback.
            alertDialogBuilder.SetPositiveButton(LR.Get("Allow"), (sender, e) => {
                handled = true;
                // Commit writes synchronously, so consent is persisted before agreeCallback starts
                // the upload.
                prefs.Edit().PutBoolean(SENDING_USER_DATA_PERMISSION_GIVEN_KEY, true).Commit();
                agreeCallback?.Invoke();
            });

            // The listener keeps the callback alive until dismissal; it runs only when no
            // button has already handled the dialog.
            var dismissListener = new DismissListener(() => {
                if (!handled)
                    dismissCallback?.Invoke();
            });

            alertDialogBuilder.SetOnDismissListener(dismissListener);

            return alertDialogBuilder.Create();
        }

        /// <summary>
        /// Every key used here lives in the app-wide default preferences store.
        /// </summary>
        private static ISharedPreferences GetPrefs(Context context) {
            return Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(context);
        }

		/// <summary>
		/// Overwrites any stored id with this process's id, so IsCrashedPreviously must be called
		/// before this or it will return false.
		/// </summary>
		public static void OnApplicationStarting(Context context)
		{
			var prefs = GetPrefs(context);
			prefs?.Edit().PutString(CrashDetectKey, CurrentSession).Commit();
		}

		/// <summary>
		/// Removing the key marks a clean shutdown; if the process dies before this call, the key
		/// remains for the next start to find.
		/// </summary>
		public static void OnApplicationClosing(Context context)
		{
			var prefs = GetPrefs(context);
			if (prefs?.Contains(CrashDetectKey) == true)
				prefs.Edit().Remove(CrashDetectKey).Commit();
		}

		/// <summary>
		/// Example: the previous process stored id A and this process has id B; the stored value is
		/// neither "No" nor B, so the result is true. If the key is missing, the default "No" is
		/// returned and the result is false.
		/// </summary>
		public static bool IsCrashedPreviously(Context context)
		{
			bool result = false;
			var prefs = GetPrefs(context);
			if (prefs != null)
			{
				var storedSession = prefs.GetString(CrashDetectKey, "No");
				result = !storedSession.Equals("No") && !storedSession.Equals(CurrentSession);
			}
			return result;
		}

		/// <summary>Проверяем наличие ключа CrashDetectKey (проверка наличия отправки логов при старте системы).</summary>
		/// <param name="context">Контекст.</param>
		/// <returns>Есть ли ключ.</returns>
		public static bool CheckCrashDetectKey(Context context)
		{
			var prefs = GetPrefs(context);
			if (prefs?.Contains(CrashDetectKey) == true)
				return true;

			return false;
		}

		/// <summary>Сообщить о завершении или отмене отправки логов.</summary>
		private static void OnSent(Bundle bundle)
		{
			// The bundle is passed as the event sender, so handlers receive it through the sender
			// argument.
			CrashLogsSendingCompleteOrCanceled?.Invoke(bundle, EventArgs.Empty);
		}

        /// <summary>
        /// Отправить логи разработчикам.
        /// </summary>
        private static void SendLogsToDevelopers(Context context, Bundle bundle, string? docPath = null, string? applicationPath = null)
        {
            // A new task is created on each call, because an AsyncTask instance can execute only
            // once.
            sender = new AsyncSender(context, bundle, docPath, applicationPath);
            sender.Execute();
        }

        /// <summary>Завершена или отменена отправка логов пользователем.</summary>
        public static event EventHandler? CrashLogsSendingCompleteOrCanceled;
        
		/// <summary>
		/// Abort commits crashAsk=false and raises the event, Yes uploads without the document and
		/// application paths, and any other result just raises the event. After the first call,
		/// SendButtonPass makes later calls return at once.
		/// </summary>
		private static void OnSendButton(DialogResult result, Bundle bundle, Context context)
		{
			if (SendButtonPass)
				return;
			SendButtonPass = true;

			switch (result)
			{
				case DialogResult.Abort:
					var prefs = GetPrefs(context);
					if (prefs != null)
						prefs.Edit().PutBoolean("crashAsk", false).Commit();

					CrashLogsSendingCompleteOrCanceled?.Invoke(bundle, EventArgs.Empty);
					break;
				case DialogResult.Yes:
					SendLogsToDevelopers(context, bundle);
					break;
				default:
					CrashLogsSendingCompleteOrCanceled?.Invoke(bundle, EventArgs.Empty);
					break;
			}
		}

        private static bool HasSendingUserDataPermission(Context context)
        {
            var prefs = GetPrefs(context);
            // A missing key or a stored false both mean there is no consent.
            return prefs != null
                && prefs.Contains(SENDING_USER_DATA_PERMISSION_GIVEN_KEY)
                && prefs.GetBoolean(SENDING_USER_DATA_PERMISSION_GIVEN_KEY, false);
        }
		
        /// <summary>
        /// Класс для отправки логов
        /// </summary>
        private class AsyncSender : AsyncTask {
            private Bundle _bundle;
            private Context _context;
            private string _docPath;
            private string _applicationPath;
            private ProgressDialog _progressDialog;

            public AsyncSender(Context context, Bundle bundle, string? docPath = null, string? applicationPath = null) : base()
            {
                _bundle = bundle;
                _context = context;
                _docPath = docPath;
                _applicationPath = applicationPath;
            }

            ~AsyncSender()
            {
                Dispose(false);
            }

            /// <summary>
            /// Drops the context and bundle references, both from explicit disposal and from the
            /// finalizer above.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                _context = null;
                _bundle = null;
                base.Dispose(disposing);
            }

            protected override void OnPreExecute()
            {
                // Runs on the UI thread before DoInBackground; the spinner cannot be cancelled, so
                // it stays until OnPostExecute dismisses it.
                _progressDialog = new ProgressDialog(_context);
                _progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                _progressDialog.SetMessage(LR.Get("...sending log files...") + "\r\n" + LR.Get("...Please wait..."));
                _progressDialog.Indeterminate = true;
                _progressDialog.SetCancelable(false);
                _progressDialog.SetCanceledOnTouchOutside(false);
                _progressDialog.Show();
            }

            /// <summary>
            /// Returns an empty list when the folder does not exist; lic*.xml is matched in the top
            /// folder only, not in subfolders.
            /// </summary>
            private static List<string> GetLicenseFiles(string licenseFolder)
            {
                var files = new List<string>();
                if (Directory.Exists(licenseFolder))
                {
                    var lic = Directory.GetFiles(licenseFolder, "lic*.xml");
                    files.AddRange(lic);
                }
                return files;
            }
            
            protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
            {
                // Runs on a worker thread. Files are gathered in a fixed order, and that order
                // decides the form field names log0, log1 and so on in UploadFiles.
                var launchDirectory = LaunchDirectoryHelper.GetLaunchDirectory(_context);

                var filesToSend = new List<string>();

                // логи ошибок
                var logFile = Path.Combine(launchDirectory, "errors.log");
                if (File.Exists(logFile))
                    filesToSend.Add(logFile);

				// логи аявки для ошибок, возникших при создании/обработке/отправке заявки
                var erFiles = Directory.GetFiles(launchDirectory, "errors_*.log");
                filesToSend.AddRange(erFiles);

				// The screenshot arrays are kept in their own variables so exactly these files can
				// be deleted after a successful upload.
				var erJpgFiles = Directory.GetFiles(launchDirectory, "errors_*.jpg");
				filesToSend.AddRange(erJpgFiles);

                var erPngFiles = Directory.GetFiles(launchDirectory, "errors_*.png");
                filesToSend.AddRange(erPngFiles);

                // логи печати
                var printlogPng = Path.Combine(launchDirectory, "printlog.png");
                if (File.Exists(printlogPng))
                    filesToSend.Add(printlogPng);
                var printlogTxt = Path.Combine(launchDirectory, "printlog.txt");
                if (File.Exists(printlogTxt))
                    filesToSend.Add(printlogTxt);

                // Send lbl.zpl
                if (_applicationPath != null)
                {
                    var lblZplFile = Path.Combine(_applicationPath, "LabelTemplates", "lbl.zpl");
                    if (File.Exists(lblZplFile))
                        filesToSend.Add(lblZplFile);
                }
 
                // Log Files
                var logCatFile = Path.Combine(launchDirectory, "logcat.log");
                // Writes the current logcat buffer to the file first; DumpLogcat swallows its
                // failures, so the file may not exist, which is why it is checked.
                LogcatHelper.DumpLogcat(logCatFile);
                if (File.Exists(logCatFile))
                    filesToSend.Add(logCatFile);

                var cashRegisterPluginShtrihLogFile = Path.Combine(launchDirectory, "CashRegisterPluginShtrih.txt");
                if (File.Exists(cashRegisterPluginShtrihLogFile))
                    filesToSend.Add(cashRegisterPluginShtrihLogFile);

                var shtrihDriverLogFile = Path.Combine(launchDirectory, "ShtrihDriver.log");
                if (File.Exists(shtrihDriverLogFile))
                    filesToSend.Add(shtrihDriverLogFile);


                // license
                var licenseFilesError = GetLicenseFiles(launchDirectory);
                if (licenseFilesError != null && licenseFilesError.Count > 0)
                    filesToSend.AddRange(licenseFilesError);

                // current doc
                if (!string.IsNullOrEmpty(_docPath) && File.Exists(_docPath))
					filesToSend.Add(_docPath);

				// Send logs
				var result = UploadFiles(filesToSend.ToArray(), LOG_RECIEVER_URL).GetAwaiter().GetResult();
                // Delete screenshots if send succeed (by the best efforts)
                if (!string.IsNullOrEmpty(result))
				{
					DeleteFiles(erJpgFiles);
					DeleteFiles(erPngFiles);
				}

                // Little pause
                System.Threading.Thread.Sleep(2000);

                // Wrapped as a Java string because AsyncTask passes Java objects to OnPostExecute,
                // where it is cast back.
                return new Java.Lang.String(result);
            }

            /// <summary>
            /// Files that no longer exist are skipped; a failed delete is logged as a warning and
            /// the loop goes on.
            /// </summary>
            private void DeleteFiles(IEnumerable<string> pathes)
			{
                foreach (var path in pathes)
                {
                    if (File.Exists(path))
                    {
                        try
						{
                            File.Delete(path);
                        }
                        catch (Exception ex)
						{
                            Log.Write(string.Format(LR.Get("Failed to delete file '{0}'"), path), ex, Log.LogType.Warning);
                        }
                    }
                }
			}

            /// <summary>
            /// Each file is read fully into memory and added under a numbered field name with its
            /// own file name; for example, three files become log0, log1 and log2. A non-success
            /// status leaves the result empty, and exceptions such as an unreadable file or a
            /// network error are logged and also give an empty string.
            /// </summary>
            private static async Task<string> UploadFiles(string[] filePaths, string url)
			{
                var result = string.Empty;
				try
				{
					using (var client = new HttpClient())
					{
				        var content = new MultipartFormDataContent();
				        var fileIdx = 0;
				        foreach (string filePath in filePaths)
				        {
					        var memoryContent = new ByteArrayContent(File.ReadAllBytes(filePath));

					        memoryContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("multipart/form-data");

					        content.Add(memoryContent, "log" + fileIdx, Path.GetFileName(filePath));
							fileIdx += 1;
				        }

				        var response = await client.PostAsync(url, content);
				        if (response.IsSuccessStatusCode)
				            result = await response.Content.ReadAsStringAsync();
					}
				}
				catch (Exception ex)
				{
					Log.Write(ex);
				}

				return result;
			}

			/// <summary>
			/// Runs on the UI thread. It closes the progress spinner, converts the result back to a
			/// string and shows either the ticket ID or a failure message; OK on that dialog raises
			/// the completion event through OnSent.
			/// </summary>
			protected override void OnPostExecute(Java.Lang.Object result) {
                _progressDialog.Dismiss();
				_progressDialog = null;

				var sfeResult = string.Empty;
				try
				{
					// Explicit conversion from the Java object; if it fails, sfeResult stays empty
					// and the failure message is shown.
					sfeResult = (string) result;
				}
				catch (Exception)
				{
					// silently
				}

				try
				{
					// A non-empty response body is shown to the user as the ticket ID.
					var message = !string.IsNullOrEmpty(sfeResult)
					    ? string.Format(LR.Get("Log data sent.\nKeep your ticket ID - {0}.\nWhen contacting technical support on this ticket, please specify this ID."), sfeResult)
                        : LR.Get("Failed to send data for an unknown reason.");

                    var alertDialogBuilder = new AlertDialog.Builder(_context);
                    alertDialogBuilder.SetTitle(LR.Get("Quality improvement"));
					alertDialogBuilder.SetMessage(message);
                    alertDialogBuilder.SetCancelable(false);
                    alertDialogBuilder.SetPositiveButton(
                            "OK",
                            (sender, e) => { OnSent(_bundle);});
                    alertDialogBuilder.Create().Show();
                }
                catch (Exception)
                {
                    // silently
                    try
                    {
                        // Fallback dialog used when building or showing the first dialog throws;
                        // its OK still raises the completion event.
                        var alertDialogBuilder = new AlertDialog.Builder(_context);
                        alertDialogBuilder.SetTitle(LR.Get("Quality improvement"));
                        alertDialogBuilder.SetMessage(LR.Get("Failed to send data for an unknown reason."));
                        alertDialogBuilder.SetCancelable(false);
                        alertDialogBuilder.SetPositiveButton(
                            "OK",
                            (sender, e) => { OnSent(_bundle); });
                        alertDialogBuilder.Create().Show();
                    }
                    catch (Exception)
                    {
                        // silently
                    }
                }
                finally
                {
                    // Clears the static reference whether or not a dialog could be shown.
                    sender = null;
                }
            }
        }
        
		/// <summary>Listener that calls callback provided in the constructor when the dialog is dismissed.
		/// Keeps the action alive for as long as the listener exists.</summary>
		private class DismissListener : Java.Lang.Object, IDialogInterfaceOnDismissListener
        {
            /// <summary>
            /// Reference used to look up the callback on dismissal.
            /// </summary>
            private WeakReference<Action>? _actionReference;

            /// <summary>
            /// The strong reference keeps the delegate reachable, so the weak reference below can
            /// still resolve it for as long as the listener exists.
            /// </summary>
            private readonly Action? _action;

            public DismissListener(Action? actionReference) : base()
            {
                _action = actionReference;
                if(actionReference != null)
                    _actionReference = new WeakReference<Action>(actionReference);
            }

            /// <summary>
            /// Invokes the callback only if the weak reference still resolves to it.
            /// </summary>
            public void OnDismiss(IDialogInterface dialog)
            {
                if(_actionReference != null)
                {
                    Action? action = null;
                    if (_actionReference.TryGetTarget(out action))
                        action?.Invoke();
                }
            }
        }

        /// <summary>Handler that is used to dismiss the dialog once timeout has expired.
        /// Keeps the action alive for as long as the handler exists.</summary>
        private class TimeoutHandler : Handler
        {
            private WeakReference<Action>? _actionReference;

            /// <summary>
            /// As in DismissListener, this strong reference keeps the weakly referenced action
            /// reachable.
            /// </summary>
            private readonly Action? _action;

            public TimeoutHandler(Action? actionReference) : base()
            {
                _action = actionReference;
                if (actionReference != null)
                    _actionReference = new WeakReference<Action>(actionReference);
            }

            /// <summary>
            /// Only MESSAGE_DISMISS_DIALOG_CONST triggers the action; any other message is ignored.
            /// </summary>
            public override void HandleMessage(Message msg)
            {
                if (msg.What == MESSAGE_DISMISS_DIALOG_CONST && _actionReference != null)
                {
                    Action? action = null;
                    if (_actionReference.TryGetTarget(out action))
                        action?.Invoke();
                }
            }
        }
	}
}
