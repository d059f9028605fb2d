/*
 * Finds 1C 8.x client executables on Windows through the registry. One method enumerates the
 * Windows Installer folder list in the 64-bit registry view by raw advapi32 calls. It takes the
 * versions from paths ending in bin and caches them in a static list. Another resolves the COM
 * LocalServer32 path for a given major/minor version. It then prefers the cached entry with the
 * same executable, so that the full version is returned. A third locates 1cestart.exe from its
 * shell open command, falling back to standard Program Files locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Windows;
using System.Runtime.InteropServices;

namespace Alnotor.ZalvaVik.Desktop
{
    public class OneCInstance
    {
        /// <summary>
        /// Raw advapi32 calls let the platform scan pass KEY_WOW64_64KEY, which the registry
        /// classes used elsewhere in this class are not given.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int RegOpenKeyEx(
            UIntPtr hKey,           // handle to open key
            string subKey,	  // subkey name
            int ulOptions,	  // reserved
            int samDesired,	  // security access mask
            out UIntPtr hkResult	  // handle to open key
        );

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int RegQueryInfoKey(UIntPtr hkey, IntPtr pNull1, IntPtr pNull2, IntPtr pNull3, IntPtr pNull4, IntPtr pNull5, IntPtr pNull6, out uint lpcValues, IntPtr pNull8, IntPtr pNull9, IntPtr pNull10, IntPtr pNull11);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint RegEnumValue(UIntPtr hKey, uint dwIndex, System.Text.StringBuilder lpValueName, ref uint lpcValueName, IntPtr lpReserved, IntPtr lpType, IntPtr lpData, IntPtr lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint RegCloseKey(
            UIntPtr hKey	// handle to open key
        );

        /// <summary>
        /// OR-ed with KEY_READ so the key is read from the 64-bit registry view even in a 32-bit
        /// process.
        /// </summary>
        private const Int32 KEY_WOW64_64KEY = 256; // 64 bit
        private const Int32 KEY_READ = 0x20019;
        /// <summary>
        /// Predefined handle value identifying the HKEY_LOCAL_MACHINE root.
        /// </summary>
        private static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);

        public Version Version { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// Shows the version, or empty when no version is set.
        /// </summary>
        public override string ToString()
        {
            if (Version != null)
                return Version.ToString();
            return "";
        }

        /// <summary>
        /// The first call fills the static cache, and later calls return the same list even if it
        /// stayed empty. An exception is logged, and whatever entries were added before it are
        /// returned.
        /// </summary>
        public static List<OneCInstance> LoadV8PlatformsList()
        {
            if (v8PlatformsList != null)
                return v8PlatformsList;

            v8PlatformsList = new List<OneCInstance>();
            try
            {
                UIntPtr key;
                // The value names of this key are folder paths, which the loop below collects.
                RegOpenKeyEx(HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\Folders", 0, KEY_READ | KEY_WOW64_64KEY, out key);

                uint values_count;
                RegQueryInfoKey(key, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, out values_count, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);

                System.Text.StringBuilder lpValueName = new System.Text.StringBuilder(1024);

                string[] valuesArray = new string[values_count];
                for (uint i = 0; i < values_count; i++)
                {
                    // Reset each pass because RegEnumValue overwrites it with the length of the
                    // name just read.
                    uint lpcValueName = (uint)lpValueName.Capacity;
                    RegEnumValue(key, i, lpValueName, ref lpcValueName, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                    valuesArray[i] = lpValueName.ToString();
                }

                RegCloseKey(key);

                foreach (var val in valuesArray)
                {
                    // The version is taken from the first "8." up to the next backslash. Example:
                    // ...\1cv8\8.3.22.1709\bin\ gives 8.3.22.1709, with the executable at
                    // bin\1cv8.exe. "1cv8\" contains no "8.", so it is not matched first.
                    if (val.EndsWith("bin\\") && val.Contains("1cv8"))
                    {
                        var start = val.IndexOf("8.");
                        if (start >= 0)
                        {
                            var end = val.IndexOf("\\", start);
                            if (end >= 0)
                            {
                                var version = val.Substring(start, end - start);
                                Version ver = null;
                                try
                                {
                                    ver = new Version(version);
                                }
                                catch
                                {
                                    // A folder whose text does not parse as a Version is skipped
                                    // rather than aborting the scan.
                                    continue;
                                }
                                OneCInstance instance = new OneCInstance();
                                instance.Version = ver;
                                instance.Path = System.IO.Path.Combine(val, "1cv8.exe");

                                v8PlatformsList.Add(instance);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("Получение установленных версий 1С 8.х", ex);
            }
            return v8PlatformsList;
        }

        /// <summary>
        /// The version name joins major and minor digits, for example 8 and 3 give V83.Application.
        /// Its CLSID leads to LocalServer32, looked up under CLSID and then Wow6432Node. That value
        /// is used verbatim as a file path and must exist, otherwise the result is null.
        /// </summary>
        public static OneCInstance LoadCurrentPlatform(int major, int minor)
        {
            string onecpath = "";
            string ver = string.Format("{0}{1}", major, minor);

            try
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.ClassesRoot;
                Microsoft.Win32.RegistryKey rk2 = rk.OpenSubKey("V" + ver + ".Application\\CLSID");
                if (rk2 != null)
                {
                    string id = rk2.GetValue("").ToString();
                    Microsoft.Win32.RegistryKey rk3 = null;
                    try
                    {
                        rk3 = rk.OpenSubKey(string.Format("CLSID\\{0}\\LocalServer32", id));                        
                    }
                    catch
                    { }

                    if (rk3 == null)
                    {
                        rk3 = rk.OpenSubKey(string.Format("Wow6432Node\\CLSID\\{0}\\LocalServer32", id));
                    }

                    if (rk3 != null)
                    {
                        onecpath = rk3.GetValue("").ToString();
                    }
                    if (string.IsNullOrEmpty(onecpath) || !File.Exists(onecpath))
                    {
                        onecpath = "";
                    }
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(string.Format("Ошибка поиска пути 1С:{0}", ver), ex);
                onecpath = "";
            }

            if (string.IsNullOrEmpty(onecpath) || !File.Exists(onecpath))
            {
                //При установке 1С серверной платформы может прописаться новый клиент в реестре HKEY_CLASSES_ROOT, 
                //но рабочим клиентом будет использоваться другой. Ниже мы определим фактически используемую версию
                return null;
            }

            LoadV8PlatformsList();
            // Matched case-insensitively, so a scanned entry with its full version is preferred
            // over the bare major.minor built below.
            OneCInstance platform = v8PlatformsList.Where(o => o.Path.ToLower() == onecpath.ToLower()).FirstOrDefault();
            if (platform != null)
                return platform;

            platform = new OneCInstance();
            platform.Version = new Version(major, minor);
            platform.Path = onecpath;
            return platform;
        }

        /// <summary>
        /// The default value of the open command is split on quotes. Example:
        /// "\"...\\1cestart.exe\" \"%1\"" gives the exe as the second piece. A missing key throws
        /// inside the try and yields empty. The standard folders are tried next, and a miss on both
        /// is logged with the raw command text.
        /// </summary>
        public static string Find1CEStartPath()
        {
            string path = "";
            string cestartOpenCommand = "";

            try
            {
                Microsoft.Win32.RegistryKey rkObj = Microsoft.Win32.Registry.ClassesRoot;
                Microsoft.Win32.RegistryKey keyCestart = rkObj.OpenSubKey(@"Applications\1cestart.exe\shell\open\command");
                cestartOpenCommand = keyCestart.GetValue("").ToString();
                string[] splitted = cestartOpenCommand.Split('\"');
                if (splitted.Length >= 2)
                {
                    path = splitted[1];
                }
                else
                {
                    path = cestartOpenCommand; //some installers uses value without quotes?
                }
                if (!File.Exists(path))
                {
                    path = "";
                }
            }
            catch (Exception)
            {
                path = "";
            }

            if (string.IsNullOrEmpty(path))
            {
                path = TryFindCEStartPath();
            }
            if (string.IsNullOrEmpty(path))
            {
                Alnotor.Log.Write(
                    "Путь к 1cestart.exe не найден в реестре 'HKEY_CLASSES_ROOT\\Applications\\1cestart.exe\\shell\\open\\command' и по стандартным путям в Program Files."
                    + cestartOpenCommand);
            }
            return path;
        }


        /// <summary>
        /// Tries the x86 Program Files folder first, then the ProgramFiles special folder.
        /// </summary>
        private static String TryFindCEStartPath()
        {
            string program_files = ProgramFilesx86();
            string path = "";
            
            if (!string.IsNullOrEmpty(program_files))
            {
                path = System.IO.Path.Combine(program_files, @"1cv8\common\1cestart.exe");
                if (File.Exists(path))
                    return path;
            }

            path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"1cv8\common\1cestart.exe");
            if (File.Exists(path))
                return path;

            return "";
        }

        private static string ProgramFilesx86()
        {
            // True for a 64-bit process, or for a 32-bit process on 64-bit Windows, where
            // PROCESSOR_ARCHITEW6432 is set. In both cases ProgramFiles(x86) is the 32-bit folder.
            if (8 == IntPtr.Size || !String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))
            {
                return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }

            return Environment.GetEnvironmentVariable("ProgramFiles");
        }

        /// <summary>
        /// Cache filled once by LoadV8PlatformsList and never cleared; LoadCurrentPlatform reads it
        /// directly after making sure it is loaded.
        /// </summary>
        private static List<OneCInstance> v8PlatformsList = null;

    }
}
