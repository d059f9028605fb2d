/*
 * Keeps a user-granted Storage Access Framework folder and reads, writes, checks, deletes and
 * creates documents in it by display name. The folder URI is stored in SharedPreferences, where
 * the preference key is both the file name and the key inside it. The constructor loads that URI
 * into _Uri and falls back to the default tree URI when none is saved. RequestFolderAccess shows
 * an explanatory dialog, then opens the system tree picker. Once a folder is picked, it takes
 * persistable read/write permission, saves the URI and updates _Uri. HasAccess, Folder and Uri
 * reread preferences on each call, while every file method works from _Uri.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Accounts;
using AndroidX.DocumentFile.Provider;
using Alnotor.CompactForms;
using Exception = Java.Lang.Exception;
using Object = Java.Lang.Object;
using String = System.String;
using Uri = Android.Net.Uri;

namespace Alnotor.Compact.Hardware
{
    /// <summary>
    /// Менеджер доступа к папкам с использованием Storage Access Framework (SAF)
    /// </summary>
    public class StorageAccessFrameworkManager : Activity
    {
        /// <summary>
        /// Used for preferences, the content resolver and DocumentFile lookups; RequestFolderAccess
        /// also needs it to be an Activity.
        /// </summary>
        private readonly Context _context;
        private string _uriString;
        /// <summary>
        /// Folder URI that every file method resolves with DocumentFile.FromTreeUri; null when the
        /// constructor failed.
        /// </summary>
        private Uri _Uri;
        private String dialogTitle;
        private String dialogText;
        /// <summary>
        /// Serves both as the SharedPreferences file name and as the key inside it, so managers
        /// with different keys keep separate folders.
        /// </summary>
        private string _prefsKey = "DocumentsFolderUri";

        public StorageAccessFrameworkManager(Context context, string pref_key = "DocumentsFolderUri", string uriString = "content://com.android.externalstorage.documents/tree/primary%3A")
        {
            _prefsKey = pref_key;
            _uriString = uriString;
            _context = context;
            try
            {
                // A saved URI wins over uriString, so a folder picked earlier is reused without
                // prompting again.
                var savedUri = _context.GetSharedPreferences(_prefsKey, FileCreationMode.Append)
                    .GetString(_prefsKey, null);

                if (savedUri != null)
                {
                    _Uri = Uri.Parse(savedUri);
                }
                else 
                {
                    _Uri = Uri.Parse(_uriString);
                }

                dialogText =
                    LR.Get(
                        "Please, for the integration to work correctly, select the \"Documents\" folder in the next window and click \"Use this folder\"");
                dialogTitle = LR.Get("ATTENTION!");
            }
            catch (System.Exception e)
            {
                Log.Write(e);

                // On failure _Uri stays null and the dialog texts are not set, so later file
                // operations return null or false.
                _Uri = null;
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                // The flags are masked from the returned intent, so only the read/write rights
                // actually granted are persisted.
                if (resultCode == Result.Ok && data != null)
                {
                    Intent intent = data;
                    _context.ContentResolver.TakePersistableUriPermission(data.Data, intent.Flags & (ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission));
                    var editor = _context.GetSharedPreferences(_prefsKey, FileCreationMode.Append).Edit();
                    editor.PutString(_prefsKey, data.Data.ToString());
                    editor.Apply();
                    _Uri = data.Data;
                }
                else
                {
                    // A cancelled or empty result leaves the saved folder unchanged and only shows
                    // a toast.
                    FormStack.InvokeIfNeeded(new ThreadStart(() => { Toast.MakeText(FormStack.OwnerForm, LR.Get("App need access to work properly, please restart and apply."), ToastLength.Long)!.Show(); }), false);
                }
            }
            catch (System.Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// URL в виде строки, использованный для создания менеджера папок
        /// </summary>
        public string UriString => _uriString;

        /// <summary>
        /// Используемый ключ сохранения адреса в настройках
        /// </summary>
        public string PrefKey => _prefsKey;

        /// <summary>
        /// Проверяет наличие разрешения на доступ к папке
        /// </summary>
        public bool HasAccess
        {
            get
            {
                try
                {
                    string savedUri = _context.GetSharedPreferences(_prefsKey, FileCreationMode.Append)
                        .GetString(_prefsKey, null);
                    // With no saved URI, access is false even though _Uri may hold the default
                    // tree URI.
                    if (savedUri == null)
                    {
                        return false;
                    }

                    var permissions = _context.ContentResolver.PersistedUriPermissions;
                    foreach (var permission in permissions)
                    {
                        // Access counts only when a persisted grant matches the saved URI string
                        // exactly and includes both read and write; a read-only grant on that URI
                        // still gives false.
                        if (permission.Uri.ToString() == savedUri && permission.IsReadPermission &&
                            permission.IsWritePermission)
                        {
                            return true;
                        }
                    }

                    return false;
                }
                catch (System.Exception e)
                {
                    Log.Write(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// The task completes only when OK is pressed, and the dialog cannot be cancelled, so the
        /// chain in RequestFolderAccess waits until the user confirms. The text shown comes from
        /// the fields set in the constructor.
        /// </summary>
        private Task ShowDialogAsync(Activity activity, string title, string message)
        {
            var tcs = new TaskCompletionSource<bool>();

            activity.RunOnUiThread(() =>
            {
                new AlertDialog.Builder(activity)
                    .SetTitle(dialogTitle)
                    .SetMessage(dialogText)
                    .SetCancelable(false)
                    .SetPositiveButton(LR.Get("OK"), (s, e) => tcs.TrySetResult(true))
                    .Show();
            });

            return tcs.Task;
        }

        /// <summary>
        /// Starts the system tree picker and completes the returned task from the owner form's
        /// activity-result event, not from OnActivityResult. On success the task carries the URI;
        /// when the user backs out it faults with OperationCanceledException.
        /// </summary>
        private Task<Uri> OpenDocumentTreeAsync(Activity activity)
        {
            var tcs = new TaskCompletionSource<Uri>();

            try
            {
                Intent intent = new Intent(Intent.ActionOpenDocumentTree);

                // The initial-location extra exists from API 26 on, so older versions open the
                // picker at its default place.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    intent.PutExtra("android.provider.extra.INITIAL_URI", Uri.Parse(_uriString));
                }

                activity.StartActivityForResult(intent, 9999);
                // Request code 9999 ties the result back to this call; attaching the handler after
                // the launch works because the result arrives later, after the picker closes.
                FormStack.OwnerForm.OnActivityResultEvent += (obj, e) =>
                {
                    if (e.RequestCode == 9999)
                    {
                        if (e.ResultCode == Result.Ok && e.Data?.Data != null)
                        {
                            var uri = e.Data.Data;
                            // Persisting the grant keeps the tree URI usable after the app process
                            // restarts.
                            activity.ContentResolver.TakePersistableUriPermission(
                                uri,
                                ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission
                            );

                            var editor1 = activity.GetSharedPreferences(_prefsKey, FileCreationMode.Private).Edit();
                            editor1.PutString(_prefsKey, uri.ToString());
                            editor1.Apply();

                            this._Uri = uri;
                            tcs.TrySetResult(uri);
                        }
                        else
                        {
                            tcs.TrySetException(
                                new Android.Accounts.OperationCanceledException("User cancelled folder selection"));
                        }

                    }
                };

                return tcs.Task;
            }
            catch (System.Exception e)
            {
                Log.Write(e);

                // Returning null instead of a task makes the Unwrap in RequestFolderAccess yield a
                // cancelled task, which ends in the failure toast.
                return null;
            }
        }

        /// <summary>
        /// Запрашивает доступ к папке у пользователя
        /// </summary>
        /// <exception cref="Exception"></exception>
        public void RequestFolderAccess()
        {
            try
            {
                // A context that is not an Activity makes this null, so ShowDialogAsync throws at
                // once and the catch below only logs it.
                var activity = _context as Activity;
                // Unwrap makes the final continuation wait for the picker result rather than just
                // its launch. Any fault or cancellation along the way shows the toast.
                ShowDialogAsync(activity, dialogTitle, dialogText).ContinueWith(_ => OpenDocumentTreeAsync(activity))
                    .Unwrap().ContinueWith(task =>
                    {
                        if (!task.IsCompletedSuccessfully)
                        {
                            FormStack.InvokeIfNeeded(new ThreadStart(() => { Toast.MakeText(FormStack.OwnerForm, LR.Get("App need access to work properly, please restart and apply."), ToastLength.Long)!.Show(); }), false);
                        }
                    });
            }
            catch (System.Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        ///     Указывает, к какой папке был разрешен доступ
        /// </summary>
        public string Folder =>
            _context.GetSharedPreferences(_prefsKey, FileCreationMode.Append).GetString(_prefsKey,
                null);

        /// <summary>
        ///     указывает к какой папке был разрешен доступ
        /// </summary>
        public Uri Uri
        {
            // Reads preferences each time; if nothing has been saved, null is returned.
            get
            {
                var saved = _context.GetSharedPreferences(_prefsKey, FileCreationMode.Append).GetString(_prefsKey, null);
                return saved == null ? null : Uri.Parse(saved);
            }
            // The setter only updates _Uri, which the file methods use, and the getter never reads
            // it, so the two can differ. For example, before any folder is saved, _Uri holds the
            // default tree URI while the getter returns null.
            private set => _Uri = value;
        }

        /// <summary>
        /// Чтение файла из папки по имени файла
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        /// <returns>Двоичные данные файла</returns>
        public byte[] ReadFileFromFolder(string fileName)
        {
            try
            {
                // Returns null when the folder or file is missing and on any error, while an
                // existing empty file yields an empty array. Files are matched by display name
                // through FindFile.
                DocumentFile folder = DocumentFile.FromTreeUri(_context, _Uri);

                if (folder == null || !folder.Exists())
                {
                    return null;
                }

                DocumentFile file = folder?.FindFile(fileName);

                if (file == null || !file.Exists())
                {
                    return null;
                }

                using (var inputStream = _context.ContentResolver.OpenInputStream(file.Uri))
                using (var memoryStream = new MemoryStream())
                {
                    inputStream.CopyTo(memoryStream);
                    return memoryStream.ToArray();
                }
            }
            catch (System.Exception e)
            {
                Log.Write(e);
                return null;
            }
        }

        /// <summary>
        /// Запись файла в папку
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        /// <param name="data">Данные для записи</param>
        /// <param name="mimeType">Mime Type файла для поиска</param>
        /// <returns>Удачна запись или нет</returns>
        public bool WriteFileToFolder(string fileName, byte[] data, string mimeType = "application/octet-stream")
        {
            try
            {
                DocumentFile folder = DocumentFile.FromTreeUri(_context, _Uri);

                if (folder == null || !folder.Exists())
                {
                    return false;
                }

                // Удаляем существующий файл и создаем новый
                var newFile = folder.FindFile(fileName);

                // Any document with this name is deleted and a fresh one created, so the write
                // starts from an empty document.
                if (newFile != null)
                {
                    newFile.Delete();
                }

                // mimeType is used here to create the document, not to search for it; a null
                // result ends in false.
                newFile = folder.CreateFile(mimeType, fileName);

                if (newFile == null)
                {
                    return false;
                }
                // Записываем данные
                using (var outputStream = _context.ContentResolver.OpenOutputStream(newFile.Uri))
                {
                    // A null data array throws here, and the catch turns it into false.
                    outputStream.Write(data, 0, data.Length);
                    outputStream.Flush();
                }

                return true;
            }
            catch (System.Exception e)
            {
                Log.Write(e);
                return false;
            }
        }

        /// <summary>
        /// Проверяет есть ли файл в папке
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        /// <returns>Есть или нет</returns>
        public bool FileExistsInFolder(string fileName)
        {
            try
            {
                DocumentFile folder = DocumentFile.FromTreeUri(_context, _Uri);
                // A null folder throws here, and the catch reports it as false.
                DocumentFile file = folder.FindFile(fileName);
                return file != null && file.Exists();
            }
            catch (System.Exception e)
            {
                Log.Write(e);
                return false;
            }
        }

        /// <summary>
        /// Удаляет файл из папки
        /// </summary>
        /// <param name="fileName">Имя удаляемого файла</param>
        /// <returns>Удачное удаление или нет</returns>
        public bool DeleteFileFromFolder(string fileName)
        {
            try
            {
                DocumentFile folder = DocumentFile.FromTreeUri(_context, _Uri);
                DocumentFile file = folder?.FindFile(fileName);
                if (file != null && file.Exists())
                {
                    // Returns the provider's delete result; a missing file also gives false.
                    return file.Delete();
                }

                return false;
            }
            catch (System.Exception e)
            {
                Log.Write(e);
                return false;
            }
        }

        /// <summary>
        /// Creates an empty application/octet-stream document named folderName in the chosen tree.
        /// It returns false for a null name, for an existing entry with that name, or on any error.
        /// </summary>
        public bool CreateFileFromFolder(string folderName)
        {
            try
            {
                if (folderName == null)
                {
                    return false;
                }

                DocumentFile folder = DocumentFile.FromTreeUri(_context, _Uri);
                DocumentFile file = folder?.FindFile(folderName);
                if (file != null && file.Exists())
                {
                    return false;
                }

                folder.CreateFile("application/octet-stream", folderName);
                return true;
            }
            catch (System.Exception e)
            {
                Log.Write(e);
                return false;
            }
        }
    }
}
