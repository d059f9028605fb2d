using System.Collections.Generic;
using System.IO;

namespace Alnotor.Common
{
	/// <summary>
	/// Watches single files for the data server (114's UpdateService: the client's cabinet files): a change,
	/// creation, deletion or renaming of a file added calls its handler. Written from its callers.
	/// </summary>
	public static class FileSystemWatcher
	{
		static readonly List<System.IO.FileSystemWatcher> watchers = new List<System.IO.FileSystemWatcher>();

		public static void AddFile(string filePath, FileSystemEventHandler handler)
		{
			var watcher = new System.IO.FileSystemWatcher(Path.GetDirectoryName(Path.GetFullPath(filePath)), Path.GetFileName(filePath));
			watcher.Changed += handler;
			watcher.Created += handler;
			watcher.Deleted += handler;
			watcher.Renamed += (sender, e) => handler(sender, e);
			watcher.EnableRaisingEvents = true;
			lock (watchers)
				watchers.Add(watcher);
		}

		/// <summary>
		/// Stops watching every file.
		/// </summary>
		public static void Close()
		{
			lock (watchers)
			{
				foreach (var watcher in watchers)
				{
					watcher.EnableRaisingEvents = false;
					watcher.Dispose();
				}
				watchers.Clear();
			}
		}
	}
}
