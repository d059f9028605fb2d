/*
 * Helpers for file-system access and display: granting full control over a file or folder to
 * everyone, reordering an access control list into canonical order, and opening Explorer with a
 * file selected. GrantAccess reads the object's security descriptor and passes it through
 * CanonicalizeDacl. It then adds the rule built by GetGrantFileSystemAccessRule, canonicalizes
 * again and writes the result back. CanonicalizeDacl changes the NativeObjectSecurity it is given
 * in place. It does so only when every entry of the list fits one of its buckets.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Alnotor.Core.Helpers
{
    public static class IOHelper
    {
        /// <summary>
        /// Returns true only when fullPath names an existing file or directory and its updated
        /// access list was written back. A missing path and any thrown exception both give false,
        /// so callers cannot tell these cases apart.
        /// </summary>
        public static bool GrantAccess(string fullPath)
        {
            try
            {
                if (File.Exists(fullPath))
                {
                    FileInfo fInfo = new FileInfo(fullPath);
                    var fSecurity = fInfo.GetAccessControl();
                    // Puts the list in canonical order before the new rule is added, so the rule
                    // is merged into a list in the expected deny-before-allow order.
                    CanonicalizeDacl(fSecurity);
                    var rule = GetGrantFileSystemAccessRule();
                    fSecurity.AddAccessRule(rule);
                    // Runs again after the rule is added, so the list written to disk stays in
                    // canonical order.
                    CanonicalizeDacl(fSecurity);
                    // Nothing on disk changes until this call; everything before it works on the
                    // in-memory copy.
                    fInfo.SetAccessControl(fSecurity);
                    return true;
                }
                else if (Directory.Exists(fullPath))
                {
                    DirectoryInfo dInfo = new DirectoryInfo(fullPath);
                    var dSecurity = dInfo.GetAccessControl();
                    CanonicalizeDacl(dSecurity);
                    var rule = GetGrantFileSystemAccessRule();
                    dSecurity.AddAccessRule(rule);
                    CanonicalizeDacl(dSecurity);
                    dInfo.SetAccessControl(dSecurity);
                    return true;
                }
            }
            catch (Exception)
            {
                // Any exception from reading, editing or writing the security descriptor ends here
                // as false instead of reaching the caller.
                return false;
            }

            // Reached when the path is neither an existing file nor an existing directory.
            return false;
        }

        /// <summary>
        /// Rebuilds the DACL in the order explicit deny, explicit deny-object, explicit allow,
        /// explicit allow-object, inherited, keeping the original order within each group. The
        /// result is written back into objectSecurity. A null argument throws
        /// ArgumentNullException.
        /// </summary>
        public static void CanonicalizeDacl(NativeObjectSecurity objectSecurity)
        {
            if (objectSecurity == null)
            {
                throw new ArgumentNullException("objectSecurity");
            }
            // An already canonical list is left untouched, so repeated calls cost little.
            if (objectSecurity.AreAccessRulesCanonical)
            {
                return;
            }
            // Works on a raw copy built from the SDDL of the access section only, because a raw
            // ACL can be rebuilt entry by entry in any order.
            RawSecurityDescriptor descriptor = new RawSecurityDescriptor(objectSecurity.GetSecurityDescriptorSddlForm(AccessControlSections.Access));
            System.Collections.Generic.List<System.Security.AccessControl.CommonAce> deniedAces = new System.Collections.Generic.List<System.Security.AccessControl.CommonAce>();
            System.Collections.Generic.List<System.Security.AccessControl.CommonAce> deniedObjectAces = new System.Collections.Generic.List<System.Security.AccessControl.CommonAce>();
            System.Collections.Generic.List<System.Security.AccessControl.CommonAce> inheritedAces = new System.Collections.Generic.List<System.Security.AccessControl.CommonAce>();
            System.Collections.Generic.List<System.Security.AccessControl.CommonAce> allowedAces = new System.Collections.Generic.List<System.Security.AccessControl.CommonAce>();
            System.Collections.Generic.List<System.Security.AccessControl.CommonAce> allowedObjectAces = new System.Collections.Generic.List<System.Security.AccessControl.CommonAce>();
            System.Security.AccessControl.AceEnumerator enumerator = descriptor.DiscretionaryAcl.GetEnumerator();
            while (enumerator.MoveNext())
            {
                System.Security.AccessControl.CommonAce item = (System.Security.AccessControl.CommonAce)enumerator.Current;
                // The inherited flag is tested before the type, so an inherited deny entry goes to
                // the inherited group and ends up after all explicit entries.
                if ((item.AceFlags & System.Security.AccessControl.AceFlags.Inherited) == System.Security.AccessControl.AceFlags.Inherited)
                {
                    inheritedAces.Add(item);
                    continue;
                }
                switch (item.AceType)
                {
                    case AceType.AccessAllowed:
                        {
                            allowedAces.Add(item);
                            continue;
                        }
                    case AceType.AccessDenied:
                        {
                            deniedAces.Add(item);
                            continue;
                        }
                    case AceType.AccessAllowedObject:
                        {
                            allowedObjectAces.Add(item);
                            continue;
                        }
                }
                // Entries of any other type fall through here without being added to any group,
                // which makes the count check below fail.
                if (item.AceType != System.Security.AccessControl.AceType.AccessDeniedObject)
                {
                    continue;
                }
                deniedObjectAces.Add(item);
            }
            // Example: a list [inherited allow A, explicit allow B, explicit deny C] is rebuilt as
            // [C, B, A], with aceIndex ending at 3.
            int aceIndex = 0;
            System.Security.AccessControl.RawAcl discretionaryAcl = new System.Security.AccessControl.RawAcl(descriptor.DiscretionaryAcl.Revision, descriptor.DiscretionaryAcl.Count);
            deniedAces.ForEach(delegate (System.Security.AccessControl.CommonAce x)
            {
                discretionaryAcl.InsertAce(aceIndex++, x);
            });
            deniedObjectAces.ForEach(delegate (System.Security.AccessControl.CommonAce x)
            {
                discretionaryAcl.InsertAce(aceIndex++, x);
            });
            allowedAces.ForEach(delegate (System.Security.AccessControl.CommonAce x)
            {
                discretionaryAcl.InsertAce(aceIndex++, x);
            });
            allowedObjectAces.ForEach(delegate (System.Security.AccessControl.CommonAce x)
            {
                discretionaryAcl.InsertAce(aceIndex++, x);
            });
            inheritedAces.ForEach(delegate (System.Security.AccessControl.CommonAce x)
            {
                discretionaryAcl.InsertAce(aceIndex++, x);
            });
            // If any entry was not placed in a group, the rebuilt list would lose it, so the
            // method returns without changing objectSecurity.
            if (aceIndex != descriptor.DiscretionaryAcl.Count)
            {
                return;
            }
            descriptor.DiscretionaryAcl = discretionaryAcl;
            // Replaces only the access section of the caller's object; owner and group are not
            // part of the SDDL passed back.
            objectSecurity.SetSecurityDescriptorSddlForm(descriptor.GetSddlForm(AccessControlSections.Access), AccessControlSections.Access);
        }

        /// <summary>
        /// Builds an allow rule for full control granted to the well-known Everyone group
        /// (WorldSid). No inheritance flags are set, so on a directory the rule covers only the
        /// directory entry itself.
        /// </summary>
        static FileSystemAccessRule GetGrantFileSystemAccessRule()
        {
            SecurityIdentifier identity = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            FileSystemRights rights = FileSystemRights.FullControl;
            var type = AccessControlType.Allow;
            var rule = new FileSystemAccessRule(identity, rights, type);
            return rule;
        }

        /// <summary>
        /// Opens Explorer with the file highlighted. Nothing happens for a directory or a missing
        /// path, and the call does not wait for Explorer.
        /// </summary>
        public static void StartExplorerAndSelectFile(string pathToFile)
        {
            if (File.Exists(pathToFile))
            {
                var args = "/select, \"" + pathToFile + "\"";
                System.Diagnostics.Process.Start("explorer.exe", args);
            }
        }
    }
}
