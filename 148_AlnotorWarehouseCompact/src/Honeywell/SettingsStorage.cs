/*
 * Stores scanner settings as key and value strings in a text file of key=value lines in the app's
 * data directory. Load parses the file into innerList, the indexer reads and writes that
 * dictionary, and Save rewrites the whole file from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Android.App;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class SettingsStorage
    {
        /// <summary>
        /// Stays null until Load finds the file or a value is set, and Save needs it to exist.
        /// </summary>
        Dictionary<string, string> innerList;

        static string settingsFile
        {
            get { return Path.Combine(Application.Context.ApplicationInfo.DataDir, "scannersettings.cfg"); }
        }

        public bool Exists { get { return File.Exists(settingsFile); } }

        internal void Load()
        {
            // When the file is missing, any values already held stay as they are.
            if (!Exists)
                return;

            innerList = new Dictionary<string, string>();

            foreach (var line in File.ReadAllLines(settingsFile))
            {
                string param = line;
                if (param == String.Empty || param.StartsWith("#")) continue;

                if (param.Contains("//"))
                    param = param.Substring(0, param.IndexOf("//"));

                if (param.Contains("\\/"))
                    param = param.Replace("\\/", @"/");

                if (!param.Contains("=")) continue;

                // Splits at the first =, so a value may itself contain =. A later line with the
                // same key overwrites the earlier one.
                var param_key = param.Substring(0, param.IndexOf("=")).TrimEnd();
                var param_value = param.Substring(param.IndexOf("=") + 1, param.Length - param.IndexOf("=") - 1).TrimStart();
                innerList[param_key] = param_value;
            }
        }

        internal void Save()
        {
            var sb = new StringBuilder();
            foreach (string param in innerList.Keys)
            {
                // Comments and skipped lines from the loaded file are not written back.
                sb.AppendFormat("{0}={1}\r\n", param, innerList[param]);
            }
            File.WriteAllText(settingsFile, sb.ToString());
        }

        internal string this[string index]
        {
            get { return ValueOf(index); }
            set { SetValue(index, value); }
        }

        private void SetValue(string index, string value)
        {
            if (innerList == null) innerList = new Dictionary<string, string>();
            innerList[index] = value;
        }

        internal string ValueOf(string key)
        {
            if (innerList != null && innerList.ContainsKey(key))
            {
                return innerList[key];
            }

            return null;
        }
    }
}
