/*
 * Resolves a COM ProgID to the file of its in-process server by reading HKEY_CLASSES_ROOT. It
 * first maps the ProgID to its CLSID, then reads the default value under that CLSID's
 * InProcServer32 key. When that value is mscoree.dll, the server is a .NET assembly, so the
 * CodeBase value is read instead. Registry errors are printed to the console and turned into an
 * empty string rather than thrown.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Security.Permissions;

namespace Alnotor.TestDriver1C
{
    public static class COM
    {
        public static string GetDLLPathFromClassID(string classID)
        {
            var subKey = @"\CLSID\" + classID + @"\InProcServer32\";
            var defaultValue = GetRegistryValue(Registry.ClassesRoot, subKey);

            // The comparison ignores case, so both "MSCOREE.DLL" and "mscoree.dll" take the
            // CodeBase branch.
            if (defaultValue.Equals("mscoree.dll", StringComparison.InvariantCultureIgnoreCase))
            {
                defaultValue = GetRegistryValue(Registry.ClassesRoot, subKey,"CodeBase");
                // CodeBase is a file URI; its unescaped local path is passed to GetFullPath.
                var uri = new UriBuilder(defaultValue);
                defaultValue = Path.GetFullPath(uri.Uri.LocalPath);                
            }
            return defaultValue;
        }

        public static string GetClassIDFromProgID(string progID)
        {
            var subKey = progID + @"\CLSID\";
            return GetRegistryValue(Registry.ClassesRoot, subKey);
        }

        /// <summary>
        /// An empty key name reads the key's default value, which is how both CLSID and
        /// InProcServer32 lookups get their result.
        /// </summary>
        private static string GetRegistryValue(RegistryKey rootKey, string regPath, string key = "")
        {
            try
            {
                RegistryPermission regClassRootPermission = new RegistryPermission(
                    RegistryPermissionAccess.Read, "HKEY_CLASSES_ROOT\\" + regPath);
                // Demand throws when read access is refused, and the catch below turns that into
                // an empty result.
                regClassRootPermission.Demand();

                using (RegistryKey regCategoryKey = rootKey.OpenSubKey(regPath))
                {
                    // A missing key, or a missing value, yields an empty string.
                    if (regCategoryKey != null)
                        return (string)regCategoryKey.GetValue(key) ?? "";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetDefaultRegistryValue() error");
                Console.WriteLine(ex.ToString());
            }
            return "";
        }

        public static string GetDLLPathFromProgID(string progID)
        {
            var path = GetDLLPathFromClassID(GetClassIDFromProgID(progID));
            if (string.IsNullOrEmpty(path))
                return "";
            return path;
        }
    }
}
