/*
 * Keeps in-memory sets of the names of the files and subdirectories directly inside one directory,
 * so existence checks for that directory need no file-system call. The constructor seeds both sets
 * from a directory listing and starts two background threads. Each thread waits on a Windows CE
 * change-notification handle (one filtered on file names, one on directory names) and on the
 * shared stop event. When its handle is signaled, it reads the change records and hands them to
 * ProcessNotification, which adds or removes names. ProcessNotification and the two existence
 * checks lock the same dictionary, so a batch is applied as a whole before a reader sees it.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Text;

namespace Alnotor.Common
{
    public class ChangeNotification : IDisposable
    {
        /// <summary>
        /// This flag is OR-ed into the filter of both notification handles so that
        /// CeGetFileNotificationInfo can return per-name change records; the other two flags pick
        /// which kind of name each thread hears about.
        /// </summary>
        private const uint FILE_NOTIFY_CHANGE_CEGETINFO = 0x80000000;
        private const uint FILE_NOTIFY_CHANGE_FILE_NAME = 0x00000001;
        private const uint FILE_NOTIFY_CHANGE_DIR_NAME = 0x00000002;

        /// <summary>
        /// This is a manual-reset event created unsignaled. Once Stop sets it, it stays signaled,
        /// so both threads see it on their next wait instead of only one of them consuming it.
        /// </summary>
        private IntPtr _hStop = IntPtr.Zero;
        string _strPath = null;
        /// <summary>
        /// Both dictionaries are keyed by String.GetHashCode of a bare name (no directory part),
        /// with the name as the value. They are filled by the constructor, then changed only by
        /// ProcessNotification under a lock on the dictionary itself.
        /// </summary>
        Dictionary<int, string> _dictFiles = new Dictionary<int, string>();
        Dictionary<int, string> _dictDirectories = new Dictionary<int, string>();

        /// <summary>
        /// This stays 0 when CeGetVolumeInfo fails for the volume root.
        /// </summary>
        private uint _blockSize;
        public uint BlockSize
        {
            get
            {
                return _blockSize;
            }
            private set
            {
                _blockSize = value;
            }
        }

        /// <summary>
        /// File exists? Uses cached file information for the watched directory.
        /// </summary>
        public bool IsFileExists(string strFile)
        {
            string dir = Path.GetDirectoryName(strFile);
            // Only a path whose directory part equals _strPath exactly (ordinal, case-sensitive)
            // is answered from the cache. For example, with _strPath "\Data", the path
            // "\Data\a.txt" looks up the hash of "a.txt", while "\Data\Sub\a.txt" or "\data\a.txt"
            // goes to File.Exists.
            if (dir != _strPath)
            {
                return File.Exists(strFile);
            }

            string strFileName = Path.GetFileName(strFile);
            // This is the same lock ProcessNotification holds while the file thread applies a
            // batch.
            lock (_dictFiles)
            {
                return _dictFiles.ContainsKey(strFileName.GetHashCode());
            }
        }
        public bool IsDirectoryExists(string strDirectory)
        {
            string dir = Path.GetDirectoryName(strDirectory);
            if (dir != _strPath)
            {
                return Directory.Exists(strDirectory);
            }

            string strDirName = Path.GetFileName(strDirectory);
            lock (_dictDirectories)
            {
                return _dictDirectories.ContainsKey(strDirName.GetHashCode());
            }
        }

        public ChangeNotification(string strPath)
        {
            _strPath = strPath;
            _hStop = NativeMethods.CreateEvent(IntPtr.Zero, true, false, null);

            string strRoot = Directory.GetDirectoryRoot(_strPath);
            NativeMethods.CE_VOLUME_INFO ceVolumeInfo = new NativeMethods.CE_VOLUME_INFO();
            ceVolumeInfo.cbSize = (uint)Marshal.SizeOf(ceVolumeInfo);
            // cbSize must be set before the call so the native side knows the structure size; on
            // failure BlockSize keeps its default.
            if (NativeMethods.CeGetVolumeInfo(strRoot, NativeMethods.CeVolumeInfoLevel.Standard, ref ceVolumeInfo))
            {
                BlockSize = ceVolumeInfo.dwBlockSize;
            }

            // GetFiles returns full paths, so only the final name is cached, matching what
            // IsFileExists and the change records use. A second name with an equal hash makes Add
            // throw out of the constructor.
            foreach (string strFile in Directory.GetFiles(strPath))
            {
                string fileName = Path.GetFileName(strFile);
                _dictFiles.Add(fileName.GetHashCode(), fileName);
            }

            foreach (string strDirectory in Directory.GetDirectories(strPath))
            {
                string dirName = Path.GetFileName(strDirectory);
                _dictDirectories.Add(dirName.GetHashCode(), dirName);
            }

            // Both threads are background threads, so they do not keep the process alive. They
            // start only after the stop event and both seeded dictionaries exist, because they use
            // all three.
            Thread threadFile = new Thread(new ThreadStart(this.FileThread));
            threadFile.Name = "File change notification";
            threadFile.IsBackground = true;
            threadFile.Start();

            Thread threadDirectory = new Thread(new ThreadStart(this.DirectoryThread));
            threadDirectory.Name = "Directory change notification";
            threadDirectory.IsBackground = true;
            threadDirectory.Start();
        }
        public void Stop()
        {
            // This only signals; it does not wait for the threads. Each thread returns from its
            // next wait and closes its own notification handle in its finally block.
            NativeMethods.SetEvent(_hStop);
        }

        /// <summary>
        /// Calls Stop to signal both threads, then closes the stop event.
        /// </summary>
        public void Dispose()
        {
            Stop();
            NativeMethods.CloseHandle(_hStop);
        }

        // File thread
        private void FileThread()
        {
            IntPtr hFindChange = IntPtr.Zero;

            try
            {
                // watchSubtree is false, so only changes directly inside _strPath are reported,
                // matching the one-level sets.
                hFindChange = NativeMethods.FindFirstChangeNotification(
                    _strPath, false,
                    FILE_NOTIFY_CHANGE_CEGETINFO | FILE_NOTIFY_CHANGE_FILE_NAME);
                if (NativeMethods.IsInvalidHandle(hFindChange))
                {
                    return;
                }

                // Primary thread cycle
                while (true)
                {
                    // The order matters: WaitForMultipleObjects returns the index of the signaled
                    // handle, so 0 means a change and 1 means stop. Any other result, such as a
                    // failed wait, also falls to the default branch and ends the thread. When both
                    // are signaled, the lower index wins and pending changes are read first.
                    IntPtr[] arrHandles = new IntPtr[] { hFindChange, _hStop };

                    uint dwWait = NativeMethods.WaitForMultipleObjects(
                        arrHandles.Length, arrHandles, false, NativeMethods.INFINITE);
                    switch (dwWait)
                    {
                        case 0:
                            // Event 'Directory changed', read all notifications
                            int dwWritten, dwBufferSize;
                            // The first call passes no buffer only to learn the size needed in
                            // dwBufferSize; the second fills a buffer of that size. Either call
                            // failing ends the thread, and the finally block closes the handle.
                            if (!NativeMethods.CeGetFileNotificationInfo(
                                hFindChange, 0, null, 0, out dwWritten, out dwBufferSize))
                            {
                                return;
                            }
                            byte[] arrBuffer = new byte[dwBufferSize];
                            if (!NativeMethods.CeGetFileNotificationInfo(
                                hFindChange, 0, arrBuffer, arrBuffer.Length, out dwWritten, out dwBufferSize))
                            {
                                return;
                            }
                            // This guard is needed because ProcessNotification always parses a
                            // record at offset 0, and on an empty buffer BitConverter would throw.
                            if (dwWritten > 0)
                            {
                                ProcessNotification(arrBuffer, true);
                            }

                            break;

                        default:
                            // Event 'Stop'; 'Something wrong'; 'Other error'
                            return;
                    }

                    // This re-arms the handle for the next change; if that fails, the loop ends
                    // and the handle is closed.
                    if (!NativeMethods.FindNextChangeNotification(hFindChange))
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from ProcessNotification, is logged and ends this
                // thread, after which its dictionary is no longer updated.
                Log.Write("FileChangeNotification::NotifyThread failed", ex);
            }
            finally
            {
                if (!NativeMethods.IsInvalidHandle(hFindChange))
                {
                    NativeMethods.FindCloseChangeNotification(hFindChange);
                }
            }
        }

        // Directory thread
        private void DirectoryThread()
        {
            IntPtr hFindChange = IntPtr.Zero;

            try
            {
                // This is the same loop as FileThread, but the handle is filtered on
                // directory-name changes and ProcessNotification is told to update
                // _dictDirectories.
                hFindChange = NativeMethods.FindFirstChangeNotification(
                    _strPath, false,
                    FILE_NOTIFY_CHANGE_CEGETINFO | FILE_NOTIFY_CHANGE_DIR_NAME);
                if (NativeMethods.IsInvalidHandle(hFindChange))
                {
                    return;
                }

                // Primary thread cycle
                while (true)
                {
                    IntPtr[] arrHandles = new IntPtr[] { hFindChange, _hStop };

                    uint dwWait = NativeMethods.WaitForMultipleObjects(
                        arrHandles.Length, arrHandles, false, NativeMethods.INFINITE);
                    switch (dwWait)
                    {
                        case 0:
                            // Event 'Directory changed', read all notifications
                            int dwWritten, dwBufferSize;
                            if (!NativeMethods.CeGetFileNotificationInfo(
                                hFindChange, 0, null, 0, out dwWritten, out dwBufferSize))
                            {
                                return;
                            }
                            byte[] arrBuffer = new byte[dwBufferSize];
                            if (!NativeMethods.CeGetFileNotificationInfo(
                                hFindChange, 0, arrBuffer, arrBuffer.Length, out dwWritten, out dwBufferSize))
                            {
                                return;
                            }
                            if (dwWritten > 0)
                            {
                                ProcessNotification(arrBuffer, false);
                            }

                            break;

                        default:
                            // Event 'Stop'; 'Something wrong'; 'Other error'
                            return;
                    }

                    if (!NativeMethods.FindNextChangeNotification(hFindChange))
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("FileChangeNotification::NotifyThread failed", ex);
            }
            finally
            {
                if (!NativeMethods.IsInvalidHandle(hFindChange))
                {
                    NativeMethods.FindCloseChangeNotification(hFindChange);
                }
            }
        }

        /// <summary>
        /// This parses a chain of records from the buffer. Each record has a UInt32 offset to the
        /// next record at +0, the action at +4, the name length in bytes at +8, and the UTF-16 name
        /// at +12. An offset of 0 marks the last record. For example, with a first record whose
        /// dwNext is 32, the second is read at offset 32, and its dwNext of 0 stops the loop. A
        /// name "a.txt" has dwNameLen 10.
        /// </summary>
        private void ProcessNotification(byte[] arrBuffer, bool fIsFile)
        {
            Dictionary<int, string> dictCached = _dictDirectories;
            if (fIsFile)
            {
                dictCached = _dictFiles;
            }

            lock (dictCached)
            {
                int nOffset = 0;
                uint dwNext = 0;
                uint dwAction = 0;
                uint dwNameLen = 0;
                string strName = null;
                do
                {
                    dwNext = BitConverter.ToUInt32(arrBuffer, nOffset);
                    dwAction = BitConverter.ToUInt32(arrBuffer, nOffset + 4);
                    dwNameLen = BitConverter.ToUInt32(arrBuffer, nOffset + 8);
                    strName = Encoding.Unicode.GetString(arrBuffer, nOffset + 12, (int)dwNameLen);
                    // A rename arrives as an old-name record, which removes, and a new-name
                    // record, which adds. Other actions are ignored. Remove of an absent key does
                    // nothing, but Add of a key already present throws into the calling thread's
                    // catch.
                    switch (dwAction)
                    {
                        case NativeMethods.FILE_ACTION_ADDED:
                            dictCached.Add(strName.GetHashCode(), strName);
                            break;

                        case NativeMethods.FILE_ACTION_REMOVED:
                            dictCached.Remove(strName.GetHashCode());
                            break;

                        case NativeMethods.FILE_ACTION_RENAMED_OLD_NAME:
                            dictCached.Remove(strName.GetHashCode());
                            break;

                        case NativeMethods.FILE_ACTION_RENAMED_NEW_NAME:
                            dictCached.Add(strName.GetHashCode(), strName);
                            break;
                    }

                    // dwNext is relative to the current record, so it is added to the running
                    // offset rather than assigned.
                    nOffset += (int)dwNext;
                }
                while (dwNext != 0);
            }
        }
    }
}
