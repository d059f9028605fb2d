/*
 * Saves a registry key to a file and restores one from a file through native registry calls. Both
 * public methods first enable the needed privileges on the current process token, then call the
 * native function. A nonzero return code becomes a Win32Exception carrying the system's message
 * text, and any other failure is wrapped in an InvalidOperationException that names the key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Win32;
using MultiLang;

namespace RegistryExtension
{
	public class Helper
	{
		public static void BackupRegKeyToFile(RegistryKey key, string fileName, Win32Native.ExportKeyFormat flags, bool overrideFile = true)
		{
			try
			{
				// Runs before the save because the native save will not write over an existing
				// file; with overrideFile false an existing file stops the export with an
				// IOException, which the outer handler wraps.
				DeleteExistingFile(fileName, overrideFile);
				// Saving a key needs the backup privilege enabled on the process token, not merely
				// held by the account.
				SetPrivileges(new[] {"SeBackupPrivilege"});
				var rc = Win32Native.RegSaveKeyEx(key.GetHandle(), fileName,
					IntPtr.Zero, (int) flags);
				// The native call reports failure through its return code instead of throwing;
				// zero means success.
				if (rc != 0)
				{
					var errMsg = RetrieveErrorMessage(rc);
					throw new Win32Exception(rc, errMsg.ToString());
				}
			}
			catch (Win32Exception)
			{
				// Rethrown unchanged so callers keep the native error code rather than getting the
				// generic wrapper below.
				throw;
			}
			catch (Exception e)
			{
				throw new InvalidOperationException(
					string.Format(TR.Translate("AZA6OA-76", "Failed to Export RegKey to File\r\n{0}"), key.Name), e);
			}
		}

		public static void RestoreRegKeyFromFile(RegistryKey key, string fileName, Win32Native.RestoreKeyFormat flags)
		{
			try
			{
				// Restoring needs both the backup and restore privileges enabled.
				SetPrivileges(new[] {"SeBackupPrivilege", "SeRestorePrivilege"});
				var rc = Win32Native.RegRestoreKey(key.GetHandle(), fileName, (int) flags);
				if (rc != 0)
				{
					var errMsg = RetrieveErrorMessage(rc);
					throw new Win32Exception(rc, errMsg.ToString());
				}
			}
			catch (Win32Exception)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new InvalidOperationException(
					string.Format(TR.Translate("AZA6OA-76", "Failed to Export RegKey to File\r\n{0}"), key.Name), e);
			}
		}

		/// <summary>
		/// Opens the current process token once per name, looks up that privilege's LUID and
		/// enables that single privilege. A name whose token open or lookup fails is skipped
		/// silently, so a missing privilege shows up only as the later native call's error code.
		/// </summary>
		private static void SetPrivileges(IEnumerable<string> lookupPrivilegeValues)
		{
			if (lookupPrivilegeValues == null) throw new ArgumentNullException("lookupPrivilegeValues");
			foreach (var lookupPrivilegeValue in lookupPrivilegeValues)
			{
				var hproc = System.Diagnostics.Process.GetCurrentProcess().Handle;
				IntPtr hToken = IntPtr.Zero;

				var success = Win32Native.OpenProcessToken(hproc, Win32Native.TOKEN_ADJUST_PRIVILEGES | Win32Native.TOKEN_QUERY, ref hToken);
				if (success)
				{
					var tp = new Win32Native.TokPriv1Luid();
					// Count 1 means the structure carries exactly one LUID and attribute pair, and
					// the LUID is filled in by the lookup below.
					tp.Count = 1;
					tp.Luid = 0;
					tp.Attr = Win32Native.SE_PRIVILEGE_ENABLED;
					success = Win32Native.LookupPrivilegeValue(null, lookupPrivilegeValue, ref tp.Luid);
					if (success)
					{
						Win32Native.AdjustTokenPrivileges(hToken, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
					}
				}
			}
		}
		private static void DeleteExistingFile(string fileName, bool overrideFile)
		{
			if (System.IO.File.Exists(fileName) == false) return;
			if (overrideFile)
				System.IO.File.Delete(fileName);
			else
				throw new System.IO.IOException(string.Format(TR.Translate("AZA6QQ-77", "File\t{0} exist and cannot be override"), fileName));
		}
		/// <summary>
		/// Asks the system for the text of the given code, writing it into a buffer whose capacity
		/// of 101 matches the size passed to the call.
		/// </summary>
		private static System.Text.StringBuilder RetrieveErrorMessage(int errorCode)
		{
			var errMsg = new System.Text.StringBuilder(101);
			Win32Native.FormatMessage(Win32Native.FORMAT_MESSAGE_FROM_SYSTEM, IntPtr.Zero, (uint) errorCode, 0, errMsg, 101, null);
			return (errMsg);
		}
	}

}
