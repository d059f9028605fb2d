/*
 * Checks and adjusts the Windows COM registration of the listed ProgIDs so that the NETWORK
 * SERVICE account can launch and use those classes. Check resolves each ProgID to its CLSID. In a
 * 64-bit process it also requires AppID and DllSurrogate entries and a WOW6432Node CLSID key. For
 * every installed class it requires AccessPermission and LaunchPermission descriptors that give
 * NETWORK SERVICE execute, local-execute and local-activate rights. Fix runs Check and returns
 * true at once if it passes. Otherwise it writes the AppID entries, grants registry and folder
 * rights, and adds the COM rights for four well-known accounts, logging failures. Fix returns the
 * result of that first Check.
 */
using System;
using System.IO;

namespace Alnotor.Warehouse.Design
{
	public class OneCConnectorProblem
	{
		/// <summary>
		/// ProgIDs that do not resolve to a type on this machine are skipped by both Check and Fix.
		/// </summary>
		string[] progIds = {
				"V77.Application",
				"V81.Application",
				"V82.Application",
				"V83.Application",
				"V81.COMConnector",
				"V82.COMConnector",
				"V83.COMConnector"		
		};

		/// <summary>
		/// Returns false at the first unmet requirement or on any exception. It returns true when
		/// every resolving ProgID passes, and also when none resolves.
		/// </summary>
		public bool Check()
		{
			const bool ok = true;
			const bool nok = false;

			try
			{
				foreach (string progId in progIds)
				{
					Type t = Type.GetTypeFromProgID(progId);
					if (t != null)
					{
						string clss = "{" + t.GUID.ToString().ToUpper() + "}";
						// Only a 64-bit process (IntPtr.Size 8) checks these entries; a 32-bit
						// process goes straight to the permission checks.
						if (IntPtr.Size == 8)
						{
							string area = "CLSID\\" + clss;
							var key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(area);
							if (key == null)
								return nok;

							object appId = key.GetValue("AppID");
							// AppID must be the same upper-case braced CLSID string; string Equals
							// here is ordinal and case-sensitive.
							if (appId == null || !clss.Equals(appId))
								return nok;

							area = "AppID\\" + clss;
							key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(area);
							if (key == null)
								return nok;

							// A missing DllSurrogate value reads as the default "empty" and fails;
							// an existing empty string passes.
							if ((key.GetValue("DllSurrogate", "empty") ?? "").ToString() == "empty")
								return nok;

							area = "Wow6432Node\\CLSID\\" + clss;
							// The key is opened for writing, so a caller without write access gets
							// an exception, and the catch turns it into false.
							key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(area, true);
							if (key == null)
								return nok;
						}
						// Permissions are read through HKLM\Software\Classes\AppID.
						if (!CheckAccessPermissionForApp("Software\\Classes\\AppID\\" + clss, "AccessPermission"))
							return nok;
						if (!CheckAccessPermissionForApp("Software\\Classes\\AppID\\" + clss, "LaunchPermission"))
							return nok;
					}
				}
			}
			catch (Exception)
			{
				return nok;
			}
			return ok;
		}

		/// <summary>
		/// Works on the 64-bit view, or on WOW6432Node when is32 is set. It gives NETWORK SERVICE
		/// read access on the CLSID key and sets that key's AppID to the CLSID. Then it opens or
		/// creates the matching AppID key and gives it an empty DllSurrogate. It returns null when
		/// the CLSID key is missing, and otherwise the last key obtained, normally the AppID key.
		/// </summary>
		public Microsoft.Win32.RegistryKey FixClassIdRegistry(string ClassID, string com, bool is32)
		{
			string area = (is32 ? "Wow6432Node\\" : "") + "CLSID\\" + ClassID;
			var key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(area, true);
			if (key == null)
				return null;
			try
			{
				SetRegPermission(key);

				object appId = key.GetValue("AppID");
				if (appId == null || !ClassID.Equals(appId))
				{
					key.SetValue("AppID", ClassID);
				}
			}
			catch
			{ }
			try
			{
				area = (is32 ? "Wow6432Node\\" : "") + "AppID\\" + ClassID;
				key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(area, true);
				if (key == null)
				{
					// An empty DllSurrogate is the form that Check accepts.
					key = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(area);
					key.SetValue("DllSurrogate", "");
				}
				else if (key.GetValue("DllSurrogate") == null)
				{
					key.SetValue("DllSurrogate", "");
				}
				SetRegPermission(key);
			}
			catch
			{ }
			return key;
		}

		/// <summary>
		/// Исправляет описанную проблему
		/// </summary>
		public static bool FixProblems()
		{
			var p = new OneCConnectorProblem();
			return p.Fix();
		}

		public bool Fix()
		{
			bool check = Check();
			if (check)
				return check;
			try
			{
				bool haveProgId = false;
				foreach (string progId in progIds)
				{
					Type t = Type.GetTypeFromProgID(progId.ToString());
					if (t != null)
					{
						haveProgId = true;
						string clss = "{" + t.GUID.ToString().ToUpper() + "}";
						Microsoft.Win32.RegistryKey key;
						if (IntPtr.Size == 8)
						{
							// Both registry views are adjusted. The 32-bit view's key is used only
							// when the 64-bit CLSID key is missing, and a class missing from both
							// is skipped, permissions included.
							key = FixClassIdRegistry(clss, progId, false);
							bool isPureKey = key != null;
							var pureKey32 = FixClassIdRegistry(clss, progId, true);
							if (!isPureKey)
							{
								key = pureKey32;
							}
							if (key == null)
								continue;
						}
						else
						{
							// A 32-bit process only grants read access on the CLSID key; it writes
							// no AppID or surrogate entries.
							string area = "CLSID\\" + clss;
							key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(area);
							if (key != null)
								SetRegPermission(key);
						}
						try
						{
							// The HKLM AppID key is created if absent, so that the permission
							// values have somewhere to go.
							string areaApp = "Software\\Classes\\AppID\\" + clss;
							var appIdKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(areaApp, true);
							if (appIdKey == null)
							{
								appIdKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(areaApp);
							}
							SetRegPermission(appIdKey);
							FixAccessPermissionForApp("Software\\Classes\\AppID\\" + clss, "AccessPermission");
							FixAccessPermissionForApp("Software\\Classes\\AppID\\" + clss, "LaunchPermission");
						}
						catch (Exception exc2)
						{
							Log.Write(exc2);
						}
					}
				}
				// %windir%\Application Data is created only when some ProgID resolved. Both
				// branches grant access on it, and FixDirAccess does nothing if the folder still
				// does not exist.
				string tmpDir = Path.Combine(System.Environment.GetEnvironmentVariable("windir"), "Application Data");
				if (haveProgId && !Directory.Exists(tmpDir))
				{
					Directory.CreateDirectory(tmpDir);
					FixDirAccess(tmpDir);
				}
				else
				{
					FixDirAccess(tmpDir);
				}

				var sysDir = Path.Combine(System.Environment.GetEnvironmentVariable("windir"), "TEMP");
				FixDirAccess(sysDir);
			}
			catch (System.Exception exc)
			{
				Log.Write(exc);
			}
			return check;
		}

		/// <summary>
		/// Присоединяет права на доступ для сетевого клиента к указанной папке
		/// </summary>
		/// <param name="tmpDir">Имя папки для управления доступом</param>
		private void FixDirAccess(string tmpDir)
		{
			try
			{
				if (Directory.Exists(tmpDir))
				{
					DirectoryInfo dInfo = new DirectoryInfo(tmpDir);
					System.Security.AccessControl.DirectorySecurity access = dInfo.GetAccessControl();
					if (access != null)
					{
						// Grants NETWORK SERVICE full control of the folder, found by its
						// well-known SID. Any failure is ignored.
						access.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.NetworkServiceSid, null), System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));
						dInfo.SetAccessControl(access);
					}
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// отдает права COM-сети
		/// </summary>
		private void SetRegPermission(Microsoft.Win32.RegistryKey key)
		{
			try
			{
				// Add NETWORK SERVICE permission to registry key
				System.Security.AccessControl.RegistrySecurity security = new System.Security.AccessControl.RegistrySecurity();
				// Replaces the empty object made above with the key's current ACL, so the new rule
				// is added to the existing ones.
				security = key.GetAccessControl();
				if (security == null)
					return;
				var id2 = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.NetworkServiceSid, null);
				// The rule is inherited by subkeys, so the whole subtree becomes readable by
				// NETWORK SERVICE.
				security.AddAccessRule(
					new System.Security.AccessControl.RegistryAccessRule(id2, System.Security.AccessControl.RegistryRights.ReadKey,
					System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit,
					System.Security.AccessControl.PropagationFlags.None, System.Security.AccessControl.AccessControlType.Allow));
				key.SetAccessControl(security);
			}
			catch (System.Exception)
			{ }
		}

		/// <summary>
		/// COM access-mask bits. The checks below test and set 1, 2 and 8 directly (EXECUTE,
		/// EXECUTE_LOCAL and ACTIVATE_LOCAL), a combined mask of 11.
		/// </summary>
		static class ComACLRights
		{
			public const int COM_RIGHTS_EXECUTE = 1;
			public const int COM_RIGHTS_EXECUTE_LOCAL = 2;
			public const int COM_RIGHTS_EXECUTE_REMOTE = 4;
			public const int COM_RIGHTS_ACTIVATE_LOCAL = 8;
			public const int COM_RIGHTS_ACTIVATE_REMOTE = 16;
		}

		/// <summary>
		/// Reads the binary value as a self-relative security descriptor and returns true only if a
		/// NETWORK SERVICE entry has bits 1, 2 and 8. A missing key or value gives false.
		/// </summary>
		private bool CheckAccessPermissionForApp(string key, string subkey)
		{
			var subKeyK = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);
			if (subKeyK != null)
			{
				object descriptorValue = subKeyK.GetValue(subkey, null);
				if (descriptorValue == null)
					return false;
				System.Security.AccessControl.RawSecurityDescriptor sec = new System.Security.AccessControl.RawSecurityDescriptor(descriptorValue as byte[], 0);
				var acl = sec.DiscretionaryAcl;
				var enumer = acl.GetEnumerator();
				while (enumer.MoveNext())
				{
					System.Security.AccessControl.CommonAce ace = (System.Security.AccessControl.CommonAce)enumer.Current;
					if (ace.SecurityIdentifier.IsWellKnown(System.Security.Principal.WellKnownSidType.NetworkServiceSid))
					{
						// A mask of 7 (1|2|4) fails because bit 8 is absent; 11 or 31 passes.
						if ((ace.AccessMask & 1) != 0 && (ace.AccessMask & 2) != 0 && (ace.AccessMask & 8) != 0)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Loads the descriptor, or builds an empty one owned by LocalSystem when the value is
		/// missing. It makes sure each of four accounts has the three rights and writes the binary
		/// form back only if something changed.
		/// </summary>
		private void FixAccessPermissionForApp(string key, string subkey)
		{
			try
			{
				using (var subKeyK = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key, true))
				{
					if (subKeyK != null)
					{
						System.Security.AccessControl.RawSecurityDescriptor rSecDsc;
						object descriptorValue = subKeyK.GetValue(subkey, null);
						if (descriptorValue == null)
						{
							rSecDsc = InitializeEmptySecurityDescriptor();
						}
						else
						{
							rSecDsc = new System.Security.AccessControl.RawSecurityDescriptor(descriptorValue as byte[], 0);
						}
						var acl = rSecDsc.DiscretionaryAcl;
						bool modified = false;

						// FixAclRights sits left of || so it runs for every account; with modified
						// on the left, short-circuiting would skip the remaining accounts after
						// the first change.
						modified = FixAclRights(acl, System.Security.Principal.WellKnownSidType.LocalSystemSid) || modified;
						modified = FixAclRights(acl, System.Security.Principal.WellKnownSidType.InteractiveSid) || modified;
						modified = FixAclRights(acl, System.Security.Principal.WellKnownSidType.BuiltinAdministratorsSid) || modified;
						modified = FixAclRights(acl, System.Security.Principal.WellKnownSidType.NetworkServiceSid) || modified;
						if (!modified)
							return;
						rSecDsc.DiscretionaryAcl = acl;
						// GetBinaryForm needs a buffer of BinaryLength bytes, read after the ACL
						// changes.
						Byte[] bits = new byte[rSecDsc.BinaryLength];
						rSecDsc.GetBinaryForm(bits, 0);
						subKeyK.SetValue(subkey, bits, Microsoft.Win32.RegistryValueKind.Binary);
					}
				}

			}
			catch (Exception exc)
			{
				Log.Write(exc);
			}
		}

		/// <summary>
		/// Looks only at the first entry for the account. If it already has bits 1, 2 and 8 the
		/// result is false; otherwise 11 is ORed into that entry (mask 1 becomes 11) and the result
		/// is true. With no entry, an allow entry with mask 11 is appended and the result is true.
		/// </summary>
		private static bool FixAclRights(System.Security.AccessControl.RawAcl acl, System.Security.Principal.WellKnownSidType sid)
		{
			bool modified = false;
			System.Security.AccessControl.AceEnumerator enumer = acl.GetEnumerator();
			while (enumer.MoveNext())
			{
				System.Security.AccessControl.CommonAce ace = (System.Security.AccessControl.CommonAce)enumer.Current;
				if (ace.SecurityIdentifier.IsWellKnown(sid))
				{
					if ((ace.AccessMask & 1) != 0 && (ace.AccessMask & 2) != 0 && (ace.AccessMask & 8) != 0)
					{
						return false;
					}
					ace.AccessMask |= 1 + 2 + 8;
					modified = true;
					break;
				}
			}
			if (!modified)
			{
				var id = new System.Security.Principal.SecurityIdentifier(sid, null);
				System.Security.AccessControl.CommonAce newAce = new System.Security.AccessControl.CommonAce(System.Security.AccessControl.AceFlags.None, System.Security.AccessControl.AceQualifier.AccessAllowed, 1 + 2 + 8, id, false, null);
				acl.InsertAce(acl.Count, newAce);
				return true;
			}
			return modified;
		}

		/// <summary>
		/// Sets LocalSystem as owner and group, no SACL, and an empty DACL with capacity 1. An
		/// empty but present DACL grants nobody access until entries are added.
		/// </summary>
		private static System.Security.AccessControl.RawSecurityDescriptor InitializeEmptySecurityDescriptor()
		{
			System.Security.AccessControl.RawSecurityDescriptor rSecDsc;
			var lss = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.LocalSystemSid, null);
			rSecDsc = new System.Security.AccessControl.RawSecurityDescriptor(System.Security.AccessControl.ControlFlags.DiscretionaryAclPresent, lss,
				lss, null, new System.Security.AccessControl.RawAcl(System.Security.AccessControl.GenericAcl.AclRevision, 1));
			return rSecDsc;
		}

		/// <summary>
		/// Returns true unconditionally, without consulting Check or the registry.
		/// </summary>
		public bool NeedFix()
		{
			return true;
		}
	}
}
