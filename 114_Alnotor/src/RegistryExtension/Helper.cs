/*
 * Saves a registry key to a file and loads one back through native registry calls, first enabling
 * the process token privileges those calls need. Each public method runs its steps in order:
 * prepare, enable privileges, call the native function, then turn a nonzero result into a
 * Win32Exception carrying the system message text. A Win32Exception passes through unchanged,
 * while any other failure is wrapped in an InvalidOperationException naming the key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace RegistryExtension
{
    public class Helper
    {
        /// <summary>
        /// Export RegKey to File. User should have Backup priv. ( in Local Security Settings > Local Policies > User Rights Assignment > Backup Files & Directories)
        /// </summary>
        /// <param name="key">RegKey to export</param>
        /// <param name="fileName">fully qualified path</param>
        /// <param name="flags">RegKey format</param>
        /// <param name="overrideFile">bool indicating whether to override existing file.</param>
        public static void BackupRegKeyToFile(Microsoft.Win32.RegistryKey key, string fileName, Win32Native.ExportKeyFormat flags, bool overrideFile = true)
        {
            try
            {
                // Runs before anything else: with overrideFile false an existing file raises
                // IOException, which the general catch wraps; with true the old file is deleted
                // first.
                DeleteExistingFile(fileName, overrideFile);
                SetPrivileges(new[] { "SeBackupPrivilege" });
                int lError = Win32Native.RegSaveKeyEx(key.GetHandle(), fileName, IntPtr.Zero, (int)flags);
                if (lError != 0)
                {
                    StringBuilder errmsg = RetrieveErrorMessage(lError);

                    throw new Win32Exception(lError, errmsg.ToString());
                }
            }
            catch (Win32Exception)
            {
                // Rethrown as is so the general catch below does not wrap the native error code.
                throw;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format("Failed to Export RegKey to File\r\n{0}", key.Name), ex);
            }
        }

        /// <summary>
        /// Restore RegKey from File.
        /// </summary>
        /// <param name="key">RegKey to restore</param>
        /// <param name="fileName">fully qualified path</param>
        /// <param name="flags">RegKey format</param>
        public static void RestoreRegKeyFromFile(Microsoft.Win32.RegistryKey key, string fileName, Win32Native.RestoreKeyFormat flags)
        {
            try
            {
                // Restoring enables both the backup and the restore privilege, while saving
                // enables only the backup one.
                SetPrivileges(new[] { "SeBackupPrivilege", "SeRestorePrivilege" });
                int lError = Win32Native.RegRestoreKey(key.GetHandle(), fileName, (int)flags);
                if (lError != 0)
                {
                    StringBuilder errmsg = RetrieveErrorMessage(lError);

                    throw new Win32Exception(lError, errmsg.ToString());
                }

            }
            catch (Win32Exception)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format("Failed to Export RegKey to File\r\n{0}", key.Name), ex);
            }
        }

        #region Helper Routines

        private static void SetPrivileges(IEnumerable<string> lookupPrivilegeValues)
        {
            if (lookupPrivilegeValues == null)
            {
                throw new ArgumentNullException("lookupPrivilegeValues");
            }

            // Each name gets its own token open and adjustment, and an empty list does nothing. If
            // the token cannot be opened or the name has no LUID, that privilege is skipped
            // silently, and the result of AdjustTokenPrivileges is not checked, so a missing right
            // shows up only as the registry call's error code.
            foreach (string privilege in lookupPrivilegeValues)
            {
                IntPtr hCurrentProcess = Process.GetCurrentProcess().Handle;
                IntPtr hProcessToken = IntPtr.Zero;
                if (Win32Native.OpenProcessToken(hCurrentProcess, Win32Native.TOKEN_ADJUST_PRIVILEGES | Win32Native.TOKEN_QUERY, ref hProcessToken))
                {
                    // A single entry with the enabled attribute; the lookup fills in the LUID, and
                    // its null system argument means the local system.
                    Win32Native.TokPriv1Luid tokenPrivileges;
                    tokenPrivileges.Count = 1;
                    tokenPrivileges.Luid = 0;
                    tokenPrivileges.Attr = Win32Native.SE_PRIVILEGE_ENABLED;

                    if (Win32Native.LookupPrivilegeValue(null, privilege, ref tokenPrivileges.Luid))
                    {
                        Win32Native.AdjustTokenPrivileges(hProcessToken, false, ref tokenPrivileges, 0, IntPtr.Zero, IntPtr.Zero);
                    }
                }
            }
        }

        private static void DeleteExistingFile(string fileName, bool overrideFile)
        {
            if (File.Exists(fileName))
            {
                if (overrideFile)
                {
                    File.Delete(fileName);
                }
                else
                {
                    throw new IOException(string.Format("File\t{0} exist and cannot be override", fileName));
                }
            }
        }

        private static StringBuilder RetrieveErrorMessage(int errorCode)
        {
            // FormatMessage fills the builder with the system text for the code, up to the
            // 101-character size passed to it; its return value is not checked.
            var sb = new StringBuilder(101);
            Win32Native.FormatMessage(Win32Native.FORMAT_MESSAGE_FROM_SYSTEM, IntPtr.Zero, (uint)errorCode, 0, sb, 101, null);
            return sb;
        }
        #endregion

    }
}
