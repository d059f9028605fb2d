using System;
using System.Text.RegularExpressions;

namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// A 1C infobase as the 1C launcher lists it: its name and connection string (File="..." for a file base,
    /// Srvr="...";Ref="..." for a server base, ws="..." for a web base). Written from its callers (OneCContext,
    /// Select1CAutoOrManual, SelectOneCBaseForm).
    /// </summary>
    public class OneCBase
    {
        public OneCBase(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; set; }

        /// <summary>
        /// The full connection string.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Platform version text ("8.1", "8.2/8.3", ...).
        /// </summary>
        public string OneCVersion { get; set; }

        public bool IsServer
        {
            get { return GetValue(Path, "Srvr") != null; }
        }

        public bool IsWeb
        {
            get { return GetValue(Path, "ws") != null; }
        }

        /// <summary>
        /// What the 1C command line takes after /s, /ws or /f: server\base, the web address or the folder.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if (IsServer)
                    return GetValue(Path, "Srvr") + "\\" + GetValue(Path, "Ref");
                if (IsWeb)
                    return GetValue(Path, "ws");
                return GetValue(Path, "File") ?? Path;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Server and base of a server connection string; for a file base the server is empty and the base is its
        /// folder. A null or empty string gives two empty strings.
        /// </summary>
        public static void GetServerAndDataBase(string connectionString, out string server, out string dataBase)
        {
            server = GetValue(connectionString, "Srvr") ?? "";
            dataBase = GetValue(connectionString, "Ref") ?? GetValue(connectionString, "File") ?? "";
        }

        private static string GetValue(string connectionString, string name)
        {
            if (string.IsNullOrEmpty(connectionString))
                return null;
            var match = Regex.Match(connectionString, "(^|;)\\s*" + name + "\\s*=\\s*\"?([^\";]*)\"?", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[2].Value : null;
        }
    }
}
