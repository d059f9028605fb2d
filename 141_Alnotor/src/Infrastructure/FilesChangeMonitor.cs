/*
 * Watches single files, with one FileSystemWatcher for each directory and file name pair, and
 * passes changes to the handlers added with SetOnChanged. A single-shot timer delays the report.
 * The first Changed event starts a timer that runs for onChangeDelay milliseconds, and any later
 * events are dropped while that timer is pending. When the timer fires, the handlers receive that
 * first event's file and change type, and the timer is disposed so the next event can start a new
 * one. _lockTimer protects the timer and the handler list. Dispose, which the finalizer also
 * calls, releases the timer and every watcher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Alnotor.Infrastructure
{
	public class FilesChangeMonitor : IDisposable
	{
		public delegate void OnFileChanged(string fileName, WatcherChangeTypes changeType);

		public FilesChangeMonitor(int onChangeDelay)
		{
			_watchers = new List<FileSystemWatcher>();
			_onChangeDelay = onChangeDelay;
		}

		~FilesChangeMonitor()
		{
			Dispose();
		}

		private void DisposeTimer()
		{
			lock (_lockTimer)
			{
				if (_delayTimer != null)
				{
					_delayTimer.Dispose();
					_delayTimer = null;
				}
			}
		}

		public virtual void Dispose()
		{
			try
			{
				DisposeTimer();
				StopAllWatchers();
				foreach (FileSystemWatcher watcher in _watchers)
					watcher.Dispose();
				_watchers.Clear();
			}
			catch
			{
			}
		}

		public int Count
		{
			get { return _watchers.Count; }
		}

		/// <summary>
		/// Access is by list index, and an index out of range throws.
		/// </summary>
		public FileSystemWatcher GetWatcher(int idx)
		{
			return _watchers[idx];
		}

		public void RemoveWatcher(int idx)
		{
			_watchers[idx].EnableRaisingEvents = false;
			_watchers[idx].Dispose();
			_watchers.RemoveAt(idx);
		}

		public void StopAllWatchers()
		{
			foreach (FileSystemWatcher watcher in _watchers)
				watcher.EnableRaisingEvents = false;
		}

		/// <summary>
		/// Reuses an existing watcher for the same directory and file, comparing without case;
		/// otherwise it adds a new one. fileName needs a directory part.
		/// </summary>
		public void StartWatcher(string fileName)
		{
			AddWatcher(fileName).EnableRaisingEvents = true;
		}

		/// <summary>
		/// Does nothing if the file is not watched. The watcher stays in the list, so StartWatcher
		/// can turn it on again.
		/// </summary>
		public void StopWatcher(string fileName)
		{
			FileSystemWatcher watcher = GetWatcher(fileName);
			if (watcher != null)
				watcher.EnableRaisingEvents = false;
		}

		private FileSystemWatcher GetWatcher(string fullFilePath)
		{
			string oldPath = Path.GetDirectoryName(fullFilePath).ToLower();
			string oldFileName = Path.GetFileName(fullFilePath).ToLower();
			foreach (FileSystemWatcher watcher in _watchers)
			{
				// The directory and the filter are both compared ignoring case.
				if (watcher.Path.ToLower() == oldPath && watcher.Filter.ToLower() == oldFileName)
					return watcher;
			}
			return null;
		}

		private FileSystemWatcher AddWatcher(string fileName)
		{
			FileSystemWatcher watcher = GetWatcher(fileName);
			if (watcher == null)
			{
				watcher = new FileSystemWatcher();
				watcher.Path = Path.GetDirectoryName(fileName);
				watcher.Filter = Path.GetFileName(fileName);
				// Only Changed is subscribed, so files being created, deleted or renamed are not
				// reported.
				watcher.Changed += _appsWatcher_Changed;
				_watchers.Add(watcher);
			}
			return watcher;
		}
		private readonly object _lockTimer = new object();

		/// <summary>
		/// With a delay of 500, events at 0 ms and 100 ms lead to one callback at about 500 ms that
		/// carries the event from 0 ms.
		/// </summary>
		private void StartOnChangeTimer(FileSystemEventArgs e)
		{
			lock (_lockTimer)
			{
				if (_delayTimer != null)
				{
					return;
				}
				// start onChangeTimer
				WatcherChangeStatus status = new WatcherChangeStatus();
				status.FileName = e.FullPath;
				status.ChangeType = e.ChangeType;
				_delayTimer = new Timer(OnTimerCallback, status, _onChangeDelay, Timeout.Infinite);
			}
		}


		/// <summary>
		/// Handlers run while the lock is held, so SetOnChanged and new timer starts wait until the
		/// handlers return. DisposeTimer takes the same lock again, which is allowed because
		/// Monitor locks are reentrant.
		/// </summary>
		private void OnTimerCallback(object state)
		{
			lock (_lockTimer)
			{
				WatcherChangeStatus status = state as WatcherChangeStatus;
				if ((status != null) && (_onChanged != null))
				{
					_onChanged.Invoke(status.FileName, status.ChangeType);
				}
				DisposeTimer();
			}
		}

		/// <summary>
		/// If no handler is registered, no timer is started and the event is lost.
		/// </summary>
		private void _appsWatcher_Changed(object sender, FileSystemEventArgs e)
		{
			if (_onChanged != null)
			{
				StartOnChangeTimer(e);
			}
		}

		/// <summary>
		/// Every handler added is called for each report.
		/// </summary>
		public void SetOnChanged(OnFileChanged eventHandler)
		{
			lock (_lockTimer)
			{
				_onChanged += eventHandler.Invoke;
			}
		}

		// Fields
		private List<FileSystemWatcher> _watchers;
		private int _onChangeDelay;

		private Timer _delayTimer;
		private event OnFileChanged _onChanged;
	}

	internal class WatcherChangeStatus
	{
		public string FileName { get; set; }
		public WatcherChangeTypes ChangeType { get; set; }
	}
}
