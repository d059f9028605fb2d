/*
 * Backs up and restores subtrees of HKEY_CURRENT_USER either as raw export files or as a nested
 * XML document. Every public backup or restore routine first gets a hive root through OpenBaseKey,
 * which opens the hive with RegOpenKeyEx in an explicit 32- or 64-bit view and wraps the native
 * handle in a RegistryKey by reflection. The "ForPrinters" routines put the caller's key under the
 * CurrentVersion path unless useKey is set, and the file-based ones pass data through a .reg file
 * in the temp folder. Both restore paths recreate the target key as an empty key before writing
 * into it.
 */
using Microsoft.Win32;
using Alnotor;
using System;
using System.Runtime.InteropServices;

using System.Text;
using System.ComponentModel;
using System.Xml;
using System.Web;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

namespace RegistryExtension
{
    public static class RegistryKeyExtensions
    {
        #region Registry extension elements

        /// <summary>
        /// Bit values passed as samDesired to RegOpenKeyEx; OpenBaseKey combines the first four
        /// rights with one of the two view flags.
        /// </summary>
        [Flags]
        public enum RegistryAccessMask
        {
            QueryValue = 0x0001,
            SetValue = 0x0002,
            CreateSubKey = 0x0004,
            EnumerateSubKeys = 0x0008,
            Notify = 0x0010,
            CreateLink = 0x0020,
            /// <summary>
            /// WoW6432 asks for the 32-bit registry view and Wow6464 for the 64-bit view.
            /// </summary>
            WoW6432 = 0x0200,
            Wow6464 = 0x0100,
            /// <summary>
            /// The combined masks add 0x20000 to flags of this enum: Write is
            /// SetValue|CreateSubKey, and Read and Execute share the value
            /// QueryValue|EnumerateSubKeys|Notify.
            /// </summary>
            Write = 0x20006,
            Read = 0x20019,
            Execute = 0x20019,
            AllAccess = 0xF003F,
        }

        public enum RegistryHiveType
        {
            X86 = 0,
            X64 = 1
        }
        #endregion Registry extension elements
        #region Registry extension: properties
        /// <summary>
        /// Base path under HKCU that the "ForPrinters" routines prepend to Key unless useKey is
        /// true; the trailing backslash lets Key be appended directly.
        /// </summary>
        private const string RegistryKeyPath = @"Software\Microsoft\Windows NT\CurrentVersion\";

        /// <summary>
        /// Predefined Win32 root handles for each hive, passed to RegOpenKeyEx as hKey; a hive
        /// missing from this table makes OpenBaseKey throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<RegistryHive, UIntPtr> _hiveKeys = new Dictionary<RegistryHive, UIntPtr>()
        {
            {RegistryHive.ClassesRoot, new UIntPtr(0x80000000)},
            {RegistryHive.CurrentConfig, new UIntPtr(0x80000005)},
            {RegistryHive.CurrentUser, new UIntPtr(0x80000001)},
            {RegistryHive.DynData, new UIntPtr(0x80000006)},
            {RegistryHive.LocalMachine, new UIntPtr(0x80000002)},
            {RegistryHive.PerformanceData, new UIntPtr(0x80000004)},
            {RegistryHive.Users, new UIntPtr(0x80000003)}
        };
        /// <summary>
        /// Maps the requested hive type to the view flag that OpenBaseKey ORs into its access mask.
        /// </summary>
        private static Dictionary<RegistryHiveType, RegistryAccessMask> _accessMasks = new Dictionary<RegistryHiveType, RegistryAccessMask>()
        {
            {RegistryHiveType.X64, RegistryAccessMask.Wow6464},
            {RegistryHiveType.X86, RegistryAccessMask.WoW6432}
        };
        #endregion Registry extension: properties

        #region Registry extension: importing
        /// <summary>
        /// Returns 0 on success and a Win32 error code otherwise; on success hkResult holds an open
        /// handle that the caller must close.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, uint ulOptions, uint samDesired, out IntPtr hkResult);
        #endregion Registry extension: importing

        #region Registry extension: methods
        /// <summary>
        /// Using reflection to access this handle.
        /// </summary>
        /// <param name="key">RegistryKey instance</param>
        /// <returns>a SafeHandle class instance</returns>
        public static System.Runtime.InteropServices.SafeHandle GetHandle(this RegistryKey key)
        {
            // Reads the private "hkey" field of RegistryKey; if a runtime has no such field,
            // GetField returns null and the call throws NullReferenceException.
            return (System.Runtime.InteropServices.SafeHandle)(typeof(RegistryKey).GetField("hkey", BindingFlags.NonPublic | BindingFlags.Instance)).GetValue(key);
        }
        /// <summary>
        /// Export of registry key to file
        /// </summary>
        /// <param name="key">The opened registry key to be exported</param>
        public static void BackupRegKeyToFile(this RegistryKey key, string fileName, Win32Native.ExportKeyFormat flags = Win32Native.ExportKeyFormat.RegStandardFormat, bool overrideFile=true)
        {
            // Only forwards to Helper; by default the export uses the standard format and
            // overwrites an existing file.
            Helper.BackupRegKeyToFile(key, fileName, flags, overrideFile);
        }
        /// <summary>
        /// Restore of registry key from file.
        /// </summary>
        /// <param name="key">The opened registry key where the backup has to be restored.</param>
        public static void RestoreRegKeyFromFile(this RegistryKey key, string fileName, Win32Native.RestoreKeyFormat flags = Win32Native.RestoreKeyFormat.RegForceRestore)
        {
            // Only forwards to Helper, with forced restore as the default flag.
            Helper.RestoreRegKeyFromFile(key, fileName, flags);
        }

        /// <summary>
        /// Returns a writable RegistryKey for the root of registryHive in the chosen view, null if
        /// the open fails with error 2, and throws Win32Exception for other errors or
        /// PlatformNotSupportedException when the system is not NT with a major version above 5.
        /// </summary>
        public static RegistryKey OpenBaseKey(RegistryHive registryHive, RegistryHiveType registryType)
        {
            UIntPtr hiveKey = _hiveKeys[registryHive];
            if (Environment.OSVersion.Platform == PlatformID.Win32NT &&
                Environment.OSVersion.Version.Major > 5) // Windows Vista or later
            {
                // Example: for X64 the mask is 0x4|0x8|0x1|0x2|0x100 = 0x10F, and for X86 it is
                // 0x20F.
                RegistryAccessMask registryAccessMask = RegistryAccessMask.CreateSubKey | RegistryAccessMask.EnumerateSubKeys |
                                                        RegistryAccessMask.QueryValue | RegistryAccessMask.SetValue |
                                                        _accessMasks[registryType];
                IntPtr hKey = IntPtr.Zero;

                // An empty subKey opens the hive root itself, so the result is a fresh handle to
                // the predefined key in the requested view.
                int hResult = RegOpenKeyEx(hiveKey, string.Empty, 0, (uint)registryAccessMask, out hKey);
                // cast IntPtr to a SafeRegistryHandle via the new (.NET Framework 2.0) constructor
                if (hResult == 0)
                {
                    Type safeRegistryHandleType = typeof(Microsoft.Win32.SafeHandles.SafeRegistryHandle);
                    Type assemblyType = safeRegistryHandleType.Assembly.GetType("Microsoft.Win32.SafeHandles.SafeRegistryHandle");
                    ConstructorInfo constructorInfo = null;

                    // Wraps the raw handle in a SafeRegistryHandle that owns it (ownsHandle true),
                    // trying a non-public constructor first and then a public one.
                    constructorInfo = assemblyType.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(IntPtr), typeof(bool) }, null);
                    if (constructorInfo == null)
                        constructorInfo = assemblyType.GetConstructor(BindingFlags.Instance | BindingFlags.Public, null, new Type[] { typeof(IntPtr), typeof(bool) }, null);

                    object safeHandle = constructorInfo.Invoke(new object[] { hKey, true });
                    ConstructorInfo registryKeyV4 = typeof(RegistryKey).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { assemblyType, typeof(bool) }, null);
                    // Probes for one of three ways to build a RegistryKey from a handle: a
                    // five-argument IntPtr constructor, a (SafeRegistryHandle, bool) constructor,
                    // or the public static FromHandle.
                    ConstructorInfo registryKeyV2 = typeof(RegistryKey).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(bool), typeof(bool), typeof(bool), typeof(bool) }, null);
                    object result;
                    if (registryKeyV2 != null)
                    {
                       // Arguments are handle, writable true, two false flags, and a flag that is
                       // true only when the handle is the PerformanceData root.
                       result = registryKeyV2.Invoke(new object[] { hKey, true, false, false, hiveKey == _hiveKeys[RegistryHive.PerformanceData] });
                       // The key owns hKey here; the unused safe handle must not close it.
                       ((SafeHandle)safeHandle).SetHandleAsInvalid();
                    }
                    else if (registryKeyV4 != null)
                    {
                        // Here the RegistryKey takes the safe handle itself, so that handle is the
                        // key's only owner of hKey.
                        result = registryKeyV4.Invoke(new object[] { safeHandle, true });
                    }
                    else
                    {
                        MethodInfo registryKeyFromHandle = typeof(RegistryKey).GetMethod("FromHandle", BindingFlags.Static | BindingFlags.Public, null, new[] { assemblyType }, null);
                        result = registryKeyFromHandle.Invoke(null, new object[] { safeHandle });
                    }
                    // Clears the private key name if the field exists, so the wrapped key has an
                    // empty name.
                    FieldInfo keyNameFieldInfo = typeof(RegistryKey).GetField("keyName", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (keyNameFieldInfo != null)
                        keyNameFieldInfo.SetValue(result, string.Empty);
                    return (RegistryKey)result;
                }
                // Error 2 is ERROR_FILE_NOT_FOUND; only that case returns null, and every other
                // failure code becomes a Win32Exception.
                if (hResult != 0x2)
                {
                    throw new Win32Exception(hResult);
                }
                return null;
            }
            throw new PlatformNotSupportedException(MultiLang.TR.Translate("AZA6Mg-75", @"The platform or operating system must be Windows XP or later."));
        }
        #endregion Registry extension: methods

        /// <summary>
        /// Builds a .reg path in the temp folder from Key and throws ArgumentException if the
        /// resolved full path does not start with the temp folder. Example: Key "..\x" resolves to
        /// the temp folder's parent and is rejected.
        /// </summary>
        private static string GetTempRegFileName(string Key)
        {
            var tempPath = System.IO.Path.GetFullPath(System.IO.Path.GetTempPath());
            var fileName = System.IO.Path.GetFullPath(System.IO.Path.Combine(tempPath, Key + ".reg"));
            if (!fileName.StartsWith(tempPath, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException($"key: {Key}", nameof(Key));
            return fileName;
        }

        /// <summary>
        /// Exports HKCU\Software\Microsoft\Windows NT\CurrentVersion\Key to a temp file, returns
        /// the file's bytes and deletes the file; a missing key throws ArgumentNullException.
        /// </summary>
        public static byte[] BackupRegistryKeyForPrinters(string Key)
        {
            var randomName = GetTempRegFileName(Key);
            // Opened in the 64-bit view; OpenBaseKey can return null, in which case OpenSubKey
            // throws NullReferenceException.
            using (var keyBase = RegistryKeyExtensions.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, RegistryKeyExtensions.RegistryHiveType.X64))
            {
                using (var mainKey = keyBase.OpenSubKey(RegistryKeyPath + Key, true))
                {
                    if (mainKey == null) throw new ArgumentNullException($"key: {RegistryKeyPath + Key}");
                    mainKey.BackupRegKeyToFile(randomName);
                    var data = System.IO.File.ReadAllBytes(randomName);
                    System.IO.File.Delete(randomName);
                    return data;
                }
            }
        }

        /// <summary>
        /// Same as BackupRegistryKeyForPrinters, except Key is relative to the HKCU root and the
        /// temp file gets a GUID name instead of one derived from Key.
        /// </summary>
        public static byte[] BackupRegistryKey(string Key)
        {
            var randomName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString() + ".reg");
            using (var keyBase = RegistryKeyExtensions.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, RegistryKeyExtensions.RegistryHiveType.X64))
            {
                using (var mainKey = keyBase.OpenSubKey(Key, true))
                {
                    if (mainKey == null) throw new ArgumentNullException($"key: {Key}");
                    mainKey.BackupRegKeyToFile(randomName);
                    var data = System.IO.File.ReadAllBytes(randomName);
                    System.IO.File.Delete(randomName);
                    return data;
                }
            }
        }

        /// <summary>
        /// Restores XML made by BackupRegistryForPrintersXml and returns true, or returns false
        /// when the first node is not an element named "root"; any exception, such as malformed XML
        /// or an unparsable number, is logged and also gives false.
        /// </summary>
        public static bool RestoreRegistryKeyForPrintersXml(string Key, byte[] data, bool useKey = false)
        {
            try
            {
                var xmlDoc = new XmlDocument();
                // The bytes must be UTF-8, matching the encoding BackupRegistryForPrintersXml
                // produces.
                string strMessage = Encoding.UTF8.GetString(data);
                xmlDoc.LoadXml(strMessage);
                var root = xmlDoc.FirstChild;
                if (root == null || root.Name != "root") return false;
                using (var keyBase = RegistryKeyExtensions.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, RegistryKeyExtensions.RegistryHiveType.X64))
                {
                    ParseRegistryElementXml(Key, root, keyBase, useKey);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Write("RestoreRegistryKeyForPrintersXml", ex);
            }
            return false;
        }

        /// <summary>
        /// Recreates the target key empty, then writes each child element of node into it,
        /// recursing into "dir" elements as subkeys. Every child must be an element, because a text
        /// or comment node makes the foreach cast throw.
        /// </summary>
        private static void ParseRegistryElementXml(string Key, XmlNode node, RegistryKey keyConnection, bool useKey = false)
        {
            var printerKey = RegistryKeyPath + Key;
            if (useKey) printerKey = Key;
            // Goes through Registry.CurrentUser rather than keyConnection, so an existing key and
            // its values are deleted before the restore writes.
            CreateKeyIfNotExists(printerKey);
            using (var mainKey = keyConnection.OpenSubKey(printerKey, true))
            {
                if (mainKey == null) throw new ArgumentNullException($"key: {printerKey}");
                foreach (XmlElement e0 in node.ChildNodes)
                {
                    var attrType = e0.GetAttribute("type");
                    var attrName = System.Web.HttpUtility.HtmlDecode(e0.GetAttribute("name"));
                    // Names are HTML-decoded after XML parsing, undoing the HtmlEncode applied on
                    // backup.
                    var attNameLower = attrName?.ToLower();
                    // Skips a child whose name, in lower case, starts with "app" or contains "run"
                    // (e.g. "RunOnce"). It also skips every child when Key contains a "..\" or
                    // "../" segment or starts, case-sensitively, with "explorer", "winlogon" or
                    // "run".
                    if ((attrName != null && (attNameLower.StartsWith("app") || attNameLower.Contains("run"))) || 
                         Key.Contains(@"..\") || Key.Contains(@"../") ||
                         Key.StartsWith("explorer") || Key.StartsWith("winlogon") || Key.StartsWith("run")) continue;

                    // parse key
                    if (attrType == "dir")
                    {
                        // Recursion keeps the caller's Key form, so with useKey false the subkey
                        // path still gets the CurrentVersion prefix on the next level.
                        ParseRegistryElementXml(Key + @"\" + attrName, e0, keyConnection, useKey);
                        continue;
                    }
                    switch (attrType)
                    {
                        // parse value
                        case "String":
                        // ExpandString and MultiString entries are all written back as plain
                        // String values.
                        case "ExpandString":
                        case "MultiString":
                            var valString = System.Web.HttpUtility.HtmlDecode(e0.InnerText);
                            mainKey.SetValue(attrName, valString, RegistryValueKind.String);
                            break;
                        // The text is the signed decimal that int.ToString produced on backup, so
                        // int.Parse reads it back. Elements of other types, such as Binary, are
                        // not written.
                        case "DWord":
                            var valInt = System.Web.HttpUtility.HtmlDecode(e0.InnerText);
                            mainKey.SetValue(attrName, int.Parse(valInt), RegistryValueKind.DWord);
                            break;
                        case "QWord":
                            var valIntLong = System.Web.HttpUtility.HtmlDecode(e0.InnerText);
                            mainKey.SetValue(attrName, ulong.Parse(valIntLong), RegistryValueKind.QWord);
                            break;                            
                    }
                }
            }
        }

        /// <summary>
        /// Get selected key in XML format
        /// </summary>
        public static byte[] BackupRegistryForPrintersXml(string Key, bool useKey = false)
        {
            var sw = new StringWriter();
            var xw = new XmlTextWriter(sw);
            var xmlDoc = new XmlDocument();
            var root = xmlDoc.CreateElement("root");
            xmlDoc.AppendChild(GetRegistryXml(Key, root, xmlDoc, useKey));
            xmlDoc.WriteTo(xw);
            return Encoding.UTF8.GetBytes(sw.ToString());
        }

        /// <summary>
        /// Fills root with the subtree of printerKey in HKCU's 64-bit view and returns root. Each
        /// recursion level opens its own base key, and subkeys are appended before values.
        /// </summary>
        private static XmlElement GetRegistryXml(string Key, XmlElement root, XmlDocument xmlDoc, bool useKey = false)
        {
            var printerKey = RegistryKeyPath + Key;
            if (useKey) printerKey = Key;
            using (var keyBase = RegistryKeyExtensions.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, RegistryKeyExtensions.RegistryHiveType.X64))
            {
                using (var mainKey = keyBase.OpenSubKey(printerKey, true))
                {
                    // A subkey that disappears during the walk throws here, aborting the whole
                    // export.
                    if (mainKey == null) throw new ArgumentNullException($"key: {printerKey}");
                    // get keys
                    var subKeys = mainKey.GetSubKeyNames();
                    foreach (string subKey in subKeys)
                    {
                        var subRoot = xmlDoc.CreateElement("sub");
                        subRoot.SetAttribute("type", "dir");
                        subRoot.SetAttribute("name", System.Web.HttpUtility.HtmlEncode(subKey));
                        root.AppendChild(GetRegistryXml(Key + @"\" + subKey, subRoot, xmlDoc, useKey));
                    }
                    // get values
                    var values = mainKey.GetValueNames();
                    foreach (var value in values)
                    {
                        var subRoot = xmlDoc.CreateElement("value");
                        subRoot.SetAttribute("name", System.Web.HttpUtility.HtmlEncode(value));

                        var valueKind = mainKey.GetValueKind(value);
                        // The RegistryValueKind name (String, DWord, QWord, ...) becomes the type
                        // attribute that ParseRegistryElementXml switches on.
                        subRoot.SetAttribute("type", valueKind.ToString());

                        var valueItem = mainKey.GetValue(value);
                        // A null value keeps empty inner text; all others are stored as their
                        // ToString form, HTML-encoded.
                        if (valueItem != null) subRoot.InnerText = System.Web.HttpUtility.HtmlEncode(valueItem.ToString());
                        root.AppendChild(subRoot);
                    }
                }
            }
            return root;
        }


        /// <summary>
        /// Deletes keyStr under HKCU if it exists, falling back to a tree delete when DeleteSubKey
        /// fails because subkeys exist, then creates it again. The key is therefore always empty
        /// afterwards, not kept.
        /// </summary>
        private static void CreateKeyIfNotExists(string keyStr)
        {
            var existingKey = Registry.CurrentUser.OpenSubKey(keyStr, true);
            if (existingKey != null)
            {
                try
                {
                    Registry.CurrentUser.DeleteSubKey(keyStr);
                }
                catch
                {
                    Registry.CurrentUser.DeleteSubKeyTree(keyStr);
                }
            }

            existingKey = Registry.CurrentUser.OpenSubKey(keyStr, true);
            if (existingKey == null)
            {
                existingKey = Registry.CurrentUser.CreateSubKey(keyStr);
            }
        }

        /// <summary>
        /// Writes data to a temp .reg file named from Key, recreates the target key empty, and
        /// restores the file into it through Helper with forced restore by default.
        /// </summary>
        public static void RestoreRegistryKeyForPrinters(string Key, byte[] data, bool useKey = false)
        {
            // The temp file name is checked to stay inside the temp folder before any bytes are
            // written.
            var regDataFile = GetTempRegFileName(Key);
            System.IO.File.WriteAllBytes(regDataFile, data);
            using (var keyBase = RegistryKeyExtensions.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, RegistryKeyExtensions.RegistryHiveType.X64))
            {
                var keyName = RegistryKeyPath + Key;
                if (useKey) keyName = Key;
                CreateKeyIfNotExists(keyName);
                using (var mainKey = keyBase.OpenSubKey(keyName, true))
                {
                    if (mainKey == null) throw new ArgumentNullException($"key: {keyName}");
                    mainKey.RestoreRegKeyFromFile(regDataFile);
                }
            }
        }

    }
}
