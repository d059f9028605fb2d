/*
 * Keeps scanner settings as key=value lines in scannersettings.cfg. The file under
 * PathConfiguration.MainPath is read when present, otherwise the one in the app data directory,
 * and Save always writes the one under MainPath. Load parses the file into a dictionary, the
 * indexer reads and writes that dictionary, and absent keys read as null.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

using Android.App;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class SettingsStorage
    {
        private Dictionary<string, string> innerList;
        private static string SettingsFilePathPrivate
        {
            get
            {
                return System.IO.Path.Combine(Application.Context.ApplicationInfo.DataDir, "scannersettings.cfg");
            }
        }

        private static string SettingsFilePathPublic
        {
            get
            {
                return System.IO.Path.Combine(PathConfiguration.MainPath, "scannersettings.cfg");
            }
        }

        public bool Exists
        {
            get
            {
                return File.Exists(SettingsFilePathPublic) || File.Exists(SettingsFilePathPrivate);
            }
        }

        internal void Load()
        {
            // Without any file, Load keeps whatever values were already in memory.
            if (!Exists)
                return;
            // Loading replaces all earlier values. When a key repeats in the file, its later line
            // wins.
            innerList = new Dictionary<string, string>();
            string[] strings = null;
            if (File.Exists(SettingsFilePathPublic))
            {
                strings = File.ReadAllLines(SettingsFilePathPublic);
            } else
            {
                strings = File.ReadAllLines(SettingsFilePathPrivate);
            }
            foreach (var item in strings)
            {
                string strString = item;
                // Empty lines and lines starting with # are skipped. Whitespace-only lines pass
                // this check but are skipped later, because they have no '='.
                if (strString != string.Empty && !strString.StartsWith("#"))
                {
                    if (strString.Contains("//"))
                        strString = strString.Substring(0, strString.IndexOf("//"));
                    if (strString.Contains("\\/"))
                        strString = strString.Replace("\\/", "/");
                    if (!strString.Contains("="))
                        continue;
                    // The line is split at its first '='. Only the end of the key and the start of
                    // the value are trimmed, so "mode = 2 // x" gives key "mode" and value "2 ".
                    string strKey = strString.Substring(0, strString.IndexOf("=")).TrimEnd();
                    string strValue = strString.Substring(strString.IndexOf("=") + 1, strString.Length - strString.IndexOf("=") - 1).TrimStart();
                    innerList[strKey] = strValue;
                }
            }
        }

        /// <summary>
        /// Save needs the dictionary, which Load or the indexer setter creates. Each entry is
        /// written as key=value with CRLF, and comments from the file are not kept.
        /// </summary>
        internal void Save()
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string strKey in innerList.Keys)
            {
                stringBuilder.AppendFormat("{0}={1}\r\n", strKey, innerList[strKey]);
            }
            File.WriteAllText(SettingsFilePathPublic, stringBuilder.ToString());
        }
        internal string this[string index]
        {
            get { return ValueOf(index); }
            set { SetValue(index, value); }
        }
        private void SetValue(string index, string value)
        {
            // The dictionary is created on demand, so values can be set before any Load.
            if (innerList == null)
                innerList = new Dictionary<string, string>();
            innerList[index] = value;
        }
        internal string ValueOf(string key)
        {
            if (innerList != null && innerList.ContainsKey(key))
                return innerList[key];
            else
                return null;
        }
    }
}
