/*
 * Finds and caches the app's working folder on Android. If no folder exists yet, it creates one
 * with fixed subfolders and reports its contents to the media scanner. GetLaunchDirectory first
 * probes candidate locations through CheckLaunchDirectory. If none exists, it creates the folder,
 * builds the subtree, caches the path and walks it with NotifyDirChanged. NotifyOnlyDirChanged
 * puts a temporary file in each folder and reports it with the shared listener, which deletes the
 * file once its scan completes.
 */
using System;
using System.IO;

namespace Alnotor
{
	public class LaunchDirectoryHelper
	{
		/// <summary>
		/// Null until a folder is found or created; after that, calls return it without probing.
		/// </summary>
		static string launchDir;

		static void NotifyOnlyDirChanged(string dirPath)
		{
			if (!Directory.Exists(dirPath))
				return;
			try
			{
				// Tries up to 1000 GUID names and skips any that already exist; the first free
				// name is created and reported, then the method returns. Errors are swallowed, so
				// a failed create leaves that folder unreported.
				for (int i = 0; i < 1000; i++)
				{
					string tmpFilename = Guid.NewGuid().ToString();
					string tmpFullPath = Path.Combine(dirPath, tmpFilename);
					if (File.Exists(tmpFullPath))
						continue;
					// The empty using statement closes the new empty file before it is reported.
					using (File.Create(tmpFullPath))
						;
					Common.NotifyFileChanged(tmpFullPath, true, _emptyDirScanCompleted);
					return;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// После сканирывания добавляет хоть какой-нибудь файлик в пустую папку и удаляет его вскоре.
		/// </summary>
		class EmptyDirScanCompletedListener : Java.Lang.Object, Android.Media.MediaScannerConnection.IOnScanCompletedListener
		{
			public void OnScanCompleted(string path, Android.Net.Uri uri)
			{
				try
				{
					// After deleting, the path is reported again with a null listener, so this
					// callback is not requested a second time.
					if (File.Exists(path))
					{
						File.Delete(path);
						Common.NotifyFileChanged(path, true, null);
					}
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// A single listener instance serves every temporary file.
		/// </summary>
		static EmptyDirScanCompletedListener _emptyDirScanCompleted = new EmptyDirScanCompletedListener();

		/// <summary>
		/// Works depth-first: the folder's temporary file, then its files as one batch, then each
		/// subfolder recursively. An exception at this level is logged and skips the rest of this
		/// level, but a failing subfolder does not stop its siblings.
		/// </summary>
		static void NotifyDirChanged(string dirPath)
		{
			try
			{
				if (!Directory.Exists(dirPath))
					return;
				NotifyOnlyDirChanged(dirPath);
				string[] files = Directory.GetFiles(dirPath);
				if (files != null && files.Length != 0)
					Common.NotifyFileChanged(files, false, null);
				string[] folders = Directory.GetDirectories(dirPath);
				foreach (string folder in folders)
					NotifyDirChanged(folder);
			}
			catch (Exception ex)
			{
				Log.Write("NotifyDirChanged", ex);
			}
		}

		/// <summary>
		/// Probes the storage root, then public Downloads, then the data directory, then FilesDir,
		/// and caches the first one that exists. The local launchDir hides the static field.
		/// </summary>
		static bool CheckLaunchDirectory(Android.Content.Context context)
		{
			// Если в корне хранилища есть папка ZalvaVikv3, то конфигурация приложения идет из нее
			// Или если с папкой files
			string launchDir = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "ZalvaVikv3");
			if (!Directory.Exists(launchDir))
				launchDir = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath, "ZalvaVikv3");
			if (!Directory.Exists(launchDir))
				launchDir = Path.Combine(Android.OS.Environment.DataDirectory.AbsolutePath, "ZalvaVikv3");
			if (!Directory.Exists(launchDir))
				launchDir = Path.Combine(context.FilesDir.AbsolutePath, "ZalvaVikv3");
			if (!Directory.Exists(launchDir))
				return false;

			LaunchDirectoryHelper.launchDir = launchDir;
			return true;
		}
		/// <summary>
		/// Возвращает каталог, в котором настройки приложения и данные: маски и / или наборы (/sets) и т. п. хранятся.
		/// Если определить каталог поиска конфигурации не удастся, то будет создана папка для работы.
		/// </summary>
		public static string GetLaunchDirectory(Android.Content.Context context)
		{
			if (launchDir == null)
			{
				// The creation order differs from the probe order: storage root, then data
				// directory, then Downloads. The last fallback uses FilesDir itself, without the
				// named subfolder, and an exception there propagates.
				if (!CheckLaunchDirectory(context))
				{
					string launchDir = null;

					try
					{
						launchDir = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "ZalvaVikv3");
						Directory.CreateDirectory(launchDir);
					}
					catch
					{
						try
						{
							launchDir = Path.Combine(Android.OS.Environment.DataDirectory.AbsolutePath, "ZalvaVikv3");
							Directory.CreateDirectory(launchDir);
						}
						catch
						{
							try
							{
								launchDir = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath, "ZalvaVikv3");
								Directory.CreateDirectory(launchDir);
							}
							catch
							{
								launchDir = context.FilesDir.AbsolutePath;
								Directory.CreateDirectory(launchDir);
							}
						}
					}

					// Создаем каталоги
					string dbPath = Path.Combine(launchDir, "Documents");
					string imgPath = Path.Combine(launchDir, "Images");
					string labelTemplatesDir = Path.Combine(launchDir, "LabelTemplates");
					string labelTemplatesDirQL = Path.Combine(labelTemplatesDir, "QL");
					string labelTemplatesDirZebra = Path.Combine(labelTemplatesDir, "Zebra");
					string labelTemplatesDirR200 = Path.Combine(labelTemplatesDir, "SPP-R200");
					// CreateDirectory succeeds on existing folders, and this runs only after a
					// fresh creation, so a folder found by probing gets no subfolders.
					Directory.CreateDirectory(dbPath);
					Directory.CreateDirectory(imgPath);
					Directory.CreateDirectory(labelTemplatesDir);
					Directory.CreateDirectory(labelTemplatesDirQL);
					Directory.CreateDirectory(labelTemplatesDirZebra);
					Directory.CreateDirectory(labelTemplatesDirR200);
					LaunchDirectoryHelper.launchDir = launchDir;
					NotifyDirChanged(launchDir);
				}
			}
			return launchDir;
		}
	}
}
